/*
 * Maps the three columns of the table that links references to publishers onto ReferencePublisher
 * objects. Each column has one descriptor in a static field. Callers reach it by enum, by name, or
 * in the fixed order ReferenceID, PublisherID, Index. Each descriptor reads or assigns its column
 * on an item by switching on FieldId. Index is written as its plain value and read back by a
 * direct Int32 cast, with no DBNull handling.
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
	internal class ReferencePublisherTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<ReferencePublisher>
	{
		/// <summary>
		/// The constructor is private, so only the three static fields below exist.
		/// </summary>
		ReferencePublisherTableFieldDescriptor(ReferencePublisherTableFieldId fieldId)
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
					case ReferencePublisherTableFieldId.PublisherID:
					case ReferencePublisherTableFieldId.ReferenceID:
						return typeof(Guid);

					case ReferencePublisherTableFieldId.Index:
						return typeof(Int32);
				}

				throw new NotImplementedException();
			}
		}
		public ReferencePublisherTableFieldId FieldId { get; private set; }
		public override SqlDbType SqlDbType
		{
			get
			{
				// Index is declared SmallInt in SQL while its DataType stays Int32; the ID columns
				// keep the base SQL type.
				if(FieldId == ReferencePublisherTableFieldId.Index)
				{
					return SqlDbType.SmallInt;
				}
				return base.SqlDbType;
			}
		}

		#region Static members

		#region Fields

		public static readonly ReferencePublisherTableFieldDescriptor ReferenceID = new ReferencePublisherTableFieldDescriptor(ReferencePublisherTableFieldId.ReferenceID);
		public static readonly ReferencePublisherTableFieldDescriptor PublisherID = new ReferencePublisherTableFieldDescriptor(ReferencePublisherTableFieldId.PublisherID);

		public static readonly ReferencePublisherTableFieldDescriptor Index = new ReferencePublisherTableFieldDescriptor(ReferencePublisherTableFieldId.Index);

		#endregion /Fields

		#region Methods
		public static ReferencePublisherTableFieldDescriptor GetTableFieldDescriptor(ReferencePublisherTableFieldId fieldId)
		{
			// The enum member's name is used, and it must equal one of the string cases in
			// TryGetTableFieldDescriptor, or KeyNotFoundException follows.
			return GetTableFieldDescriptor(fieldId.ToString());
		}

		public static ReferencePublisherTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
		{
			var result = TryGetTableFieldDescriptor(fieldName);
			if (result == null)
			{
				throw new KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");
			}
			return result;
		}

		public static IEnumerable<ReferencePublisherTableFieldDescriptor> GetTableFieldDescriptors()
		{
			yield return ReferenceID;
			yield return PublisherID;
			yield return Index;
		}

		public static ReferencePublisherTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
		{
			// Matching is exact and case-sensitive. An unknown name returns null, which
			// GetTableFieldDescriptor turns into KeyNotFoundException.
			switch (fieldName)
			{
				case "ReferenceID": return ReferenceID;
				case "PublisherID": return PublisherID;
				case "Index": return Index;

				default:
					return null;
			}
		}

		#region Database

		public object GetValueForDb(ReferencePublisher item)
		{
			switch (FieldId)
			{
				case ReferencePublisherTableFieldId.ReferenceID: return item.ReferenceId;
				case ReferencePublisherTableFieldId.PublisherID: return item.PublisherId;
				case ReferencePublisherTableFieldId.Index: return item.Index;
			}

			throw new NotImplementedException();
		}

		public void SetValueFromDb(ReferencePublisher item, object value)
		{
			switch (FieldId)
			{
				// Each cast needs a boxed value of exactly that type. A DBNull or null value is
				// not converted, and the cast throws.
				case ReferencePublisherTableFieldId.ReferenceID: item.ReferenceId = (Guid)value; break;
				case ReferencePublisherTableFieldId.PublisherID: item.PublisherId = (Guid)value; break;
				case ReferencePublisherTableFieldId.Index: item.Index = (Int32)value; break;

				default: throw new NotImplementedException();
			}
		}

		#endregion /Database

		#endregion /Methods

		#region Interface ITableFieldDescriptor<ReferencePublisher>

		/// <summary>
		/// These link columns have no property descriptor, so null is returned.
		/// </summary>
		ICitaviPropertyDescriptor ITableFieldDescriptor<ReferencePublisher>.CorrespondingPropertyDescriptor
		{
			get { return null; }
		}

		#endregion Interface ITableFieldDescriptor<ReferencePublisher>

		#endregion /Static members
	}
}
