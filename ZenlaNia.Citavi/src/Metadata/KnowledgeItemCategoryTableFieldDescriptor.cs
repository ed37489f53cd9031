/*
 * Maps the three columns of the table that links knowledge items to categories onto
 * KnowledgeItemCategory objects. Each column has one shared descriptor held in a static field.
 * Callers reach a descriptor by enum, by column name or as an ordered sequence. Each descriptor
 * reads its column's value from an item for writing, or assigns a read value back, by switching on
 * FieldId. The two Guid columns are plain values, while the index is nullable and is stored as
 * DBNull when it is absent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ZenlaNia.Citavi.Comparers;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Security;

namespace ZenlaNia.Citavi.Metadata
{
	internal class KnowledgeItemCategoryTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<KnowledgeItemCategory>
	{
		/// <summary>
		/// The constructor is private, so the three static fields below are the only instances and
		/// descriptors can be compared by reference.
		/// </summary>
		KnowledgeItemCategoryTableFieldDescriptor(KnowledgeItemCategoryTableFieldId fieldId)
			: base(fieldId)
		{
			FieldId = fieldId;
		}
		public override Type DataType
		{
			get 
			{
				// An unknown field id falls out of the switch and throws. A new enum member needs
				// a case here, in GetValueForDb, in SetValueFromDb and in
				// TryGetTableFieldDescriptor.
				switch (FieldId)
				{
					case KnowledgeItemCategoryTableFieldId.CategoryID:
					case KnowledgeItemCategoryTableFieldId.KnowledgeItemID:
						return typeof(Guid);

					case KnowledgeItemCategoryTableFieldId.KnowledgeItemIndex:
						return typeof(Int32);
				}

				throw new NotImplementedException();
			}
		}
		public KnowledgeItemCategoryTableFieldId FieldId { get; private set; }
		public override SqlDbType SqlDbType
		{
			get
			{
				// Only the index column narrows to SmallInt, while its DataType stays Int32; the
				// two Guid columns keep the base SQL type.
				if(FieldId == KnowledgeItemCategoryTableFieldId.KnowledgeItemIndex)
				{
					return SqlDbType.SmallInt;
				}
				return base.SqlDbType;
			}
		}

		#region Static members

		#region Fields

		public static readonly KnowledgeItemCategoryTableFieldDescriptor KnowledgeItemID = new KnowledgeItemCategoryTableFieldDescriptor(KnowledgeItemCategoryTableFieldId.KnowledgeItemID);
		public static readonly KnowledgeItemCategoryTableFieldDescriptor CategoryID = new KnowledgeItemCategoryTableFieldDescriptor(KnowledgeItemCategoryTableFieldId.CategoryID);

		public static readonly KnowledgeItemCategoryTableFieldDescriptor KnowledgeItemIndex = new KnowledgeItemCategoryTableFieldDescriptor(KnowledgeItemCategoryTableFieldId.KnowledgeItemIndex);

		#endregion /Fields

		#region Methods
		public static KnowledgeItemCategoryTableFieldDescriptor GetTableFieldDescriptor(KnowledgeItemCategoryTableFieldId fieldId)
		{
			// The enum member goes through ToString, so each member name must equal a string case
			// in TryGetTableFieldDescriptor, or the lookup throws KeyNotFoundException.
			return GetTableFieldDescriptor(fieldId.ToString());
		}

		public static KnowledgeItemCategoryTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
		{
			var result = TryGetTableFieldDescriptor(fieldName);
			if (result == null)
			{
				throw new KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");
			}
			return result;
		}

		public static IEnumerable<KnowledgeItemCategoryTableFieldDescriptor> GetTableFieldDescriptors()
		{
			yield return KnowledgeItemID;
			yield return CategoryID;
			yield return KnowledgeItemIndex;
		}

		public static IEnumerable<KnowledgeItemCategoryTableFieldDescriptor> GetTableFieldDescriptors(CloudProjectSubset subset)
		{
			// Both orders end with the index. CategoryKnowledgeItem leads with CategoryID and
			// KnowledgeItemCategory leads with KnowledgeItemID. Because this is an iterator, an
			// unsupported subset throws NotImplementedException on the first MoveNext rather than
			// when the method is called.
			switch (subset)
			{
				case CloudProjectSubset.CategoryKnowledgeItem:
					yield return CategoryID;
					yield return KnowledgeItemID;
					yield return KnowledgeItemIndex;
					break;

				case CloudProjectSubset.KnowledgeItemCategory:
					yield return KnowledgeItemID;
					yield return CategoryID;
					yield return KnowledgeItemIndex;
					break;

				default:
					throw new NotImplementedException(StringUtility.FormatString("KnowledgeItemCategoryTableFieldDescriptor.GetTableFieldDescriptors not implemented for CloudProjectSubset.{0}", subset));
			}
		}

		public static KnowledgeItemCategoryTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
		{
			// Matching is exact and case-sensitive, so "categoryid" returns null.
			switch (fieldName)
			{
				case "CategoryID": return CategoryID;
				case "KnowledgeItemID": return KnowledgeItemID;
				case "KnowledgeItemIndex": return KnowledgeItemIndex;

				default:
					return null;
			}
		}

		#region Database

		public object GetValueForDb(KnowledgeItemCategory item)
		{
			switch (FieldId)
			{
				case KnowledgeItemCategoryTableFieldId.CategoryID: return item.CategoryId;
				case KnowledgeItemCategoryTableFieldId.KnowledgeItemID: return item.KnowledgeItemId;
				// A missing index is written as DBNull.Value. A present one is boxed as its plain
				// Int32, so an index of 3 is sent as 3.
				case KnowledgeItemCategoryTableFieldId.KnowledgeItemIndex: return item.KnowledgeItemIndex.HasValue ? (Object)item.KnowledgeItemIndex.Value : DBNull.Value;
			}

			throw new NotImplementedException();
		}

		public void SetValueFromDb(KnowledgeItemCategory item, object value)
		{
			switch (FieldId)
			{
				case KnowledgeItemCategoryTableFieldId.CategoryID: item.CategoryId = (Guid)value; break;
				case KnowledgeItemCategoryTableFieldId.KnowledgeItemID: item.KnowledgeItemId = (Guid)value; break;
				// DBNull is read back as a missing index. The direct unboxing cast
				// throws if the reader boxes the column as Int16 instead of Int32.
				case KnowledgeItemCategoryTableFieldId.KnowledgeItemIndex: item.KnowledgeItemIndex = value is DBNull ? (Int32?)null : (Int32)value; break;
				default: throw new NotImplementedException();
			}
		}

		#endregion /Database

		#endregion /Methods

		#region Interface ITableFieldDescriptor<KnowledgeItemCategory>

		/// <summary>
		/// These link columns have no property descriptor, so the interface always reports null.
		/// </summary>
		ICitaviPropertyDescriptor ITableFieldDescriptor<KnowledgeItemCategory>.CorrespondingPropertyDescriptor
		{
			get { return null; }
		}

		#endregion Interface ITableFieldDescriptor<KnowledgeItemCategory>

		#endregion /Static members
	}
}
