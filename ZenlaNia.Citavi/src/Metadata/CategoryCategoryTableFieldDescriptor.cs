/*
 * Describes the three columns of the parent-to-subcategory link table and moves values between a
 * CategoryCategory link object and database rows. Each column has one shared static descriptor
 * instance. Callers find it by enum or by column name, and both GetTableFieldDescriptor overloads
 * rely on the name lookup in TryGetTableFieldDescriptor. DataType and SqlDbType tell the
 * persistence layer how to type each column. GetValueForDb reads a link for writing, and
 * SetValueFromDb fills a link from a value that was read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZenlaNia.Citavi.Persistence;

namespace ZenlaNia.Citavi.Metadata
{
	internal class CategoryCategoryTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<CategoryCategory>, ITableFieldDescriptor
	{
		private CategoryCategoryTableFieldDescriptor(CategoryCategoryTableFieldId fieldId) : base(fieldId)
		{
			FieldId = fieldId;
		}

		#region Static
		public static readonly CategoryCategoryTableFieldDescriptor ParentCategoryID = new CategoryCategoryTableFieldDescriptor(CategoryCategoryTableFieldId.ParentCategoryID);
		public static readonly CategoryCategoryTableFieldDescriptor SubcategoryID = new CategoryCategoryTableFieldDescriptor(CategoryCategoryTableFieldId.SubcategoryID);
		public static readonly CategoryCategoryTableFieldDescriptor Index = new CategoryCategoryTableFieldDescriptor(CategoryCategoryTableFieldId.Index);
		
		public static CategoryCategoryTableFieldDescriptor GetTableFieldDescriptor(CategoryCategoryTableFieldId fieldId)
		{
			// Goes through the enum member's name, so an enum member with no matching case in
			// TryGetTableFieldDescriptor throws KeyNotFoundException here.
			return GetTableFieldDescriptor(fieldId.ToString());
		}

		public static CategoryCategoryTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
		{
			var descriptor = TryGetTableFieldDescriptor(fieldName);

			if (descriptor == null)
			{
				throw new KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");
			}

			return descriptor;
		}

		public static IEnumerable<CategoryCategoryTableFieldDescriptor> GetTableFieldDescriptors()
		{
			yield return ParentCategoryID;
			yield return SubcategoryID;
			yield return Index;
		}

		public static CategoryCategoryTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
		{
			switch(fieldName)
			{
				case
				"SubcategoryID"
				: return SubcategoryID;

				// The name ParentCategory is accepted as well and resolves to the same
				// ParentCategoryID descriptor.
				case
				"ParentCategory" :
				case
				"ParentCategoryID"
				: return ParentCategoryID;

				case
				"Index"
				: return Index;

				default:
					return null;
			}
		}
		#endregion

		public override Type DataType
		{
			get
			{
				switch (FieldId)
				{
					case CategoryCategoryTableFieldId.ParentCategoryID:
					case CategoryCategoryTableFieldId.SubcategoryID:
						return typeof(Guid);
					case CategoryCategoryTableFieldId.Index:
						return typeof(int);
					default:
						throw new NotImplementedException();
				}
			}
		}

		public CategoryCategoryTableFieldId FieldId { get; private set; }

		public override SqlDbType SqlDbType
		{
			get
			{
				// Index is typed as int in DataType but stored as SmallInt; the other two columns
				// keep the base mapping.
				if (FieldId == CategoryCategoryTableFieldId.Index)
				{
					return SqlDbType.SmallInt;
				}
				return base.SqlDbType;
			}
		}

		public object GetValueForDb(CategoryCategory item)
		{
			switch (FieldId)
			{
				case CategoryCategoryTableFieldId.SubcategoryID:
					return item.SubcategoryID;
				case CategoryCategoryTableFieldId.ParentCategoryID:
					// ParentCategoryID is a Guid?, since SetValueFromDb assigns it null, so it
					// goes through DatabaseUtility.GetDBValue; the other two columns go out as raw
					// values.
					return DatabaseUtility.GetDBValue(item.ParentCategoryID);
				case CategoryCategoryTableFieldId.Index:
					return item.Index;
				default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// ParentCategoryID reads both null and DBNull as no parent. Convert.ToInt32 takes the
		/// SmallInt value whether it arrives as short or int.
		/// </summary>
		public void SetValueFromDb(CategoryCategory item, object value)
		{
			switch (FieldId)
			{
				case CategoryCategoryTableFieldId.SubcategoryID:
					// A null or DBNull value here throws, since unboxing to Guid needs an actual
					// boxed Guid.
					item.SubcategoryID = (Guid)value;
					return;
				case CategoryCategoryTableFieldId.ParentCategoryID:
					item.ParentCategoryID = value is DBNull ? null : (Guid?)value;
					return;
				case CategoryCategoryTableFieldId.Index:
					item.Index = Convert.ToInt32(value);
					return;
				default:
					throw new NotImplementedException();
			}
		}

		ICitaviPropertyDescriptor ITableFieldDescriptor<CategoryCategory>.CorrespondingPropertyDescriptor => null;
	}
}
