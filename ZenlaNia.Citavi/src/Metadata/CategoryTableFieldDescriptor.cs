/*
 * Describes the columns of the category table and maps each column to a Category's stored values,
 * its property descriptor, and its export and comparison behaviour. Each column is one shared
 * static instance. GetTableFieldDescriptors yields them in a fixed order, optionally with the four
 * creation and modification columns, and the name lookup backs both GetTableFieldDescriptor
 * overloads. Loading calls SetValueFromDb per column, and WillUpdate can tell beforehand whether
 * an incoming value differs from the stored one. Saving and comparing read values through
 * GetValueForDb. EntityEquals and EntityCollectionEquals build whole-category comparison on top of
 * the per-column ValueEquals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Citavi.Comparers;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Serialization;

namespace ZenlaNia.Citavi.Metadata
{
	internal class CategoryTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<Category>, ITableFieldDescriptor
	{
		private CategoryTableFieldDescriptor(CategoryTableFieldId fieldId) : base(fieldId)
		{
			FieldId = fieldId;
		}

		#region Static
		public static readonly CategoryTableFieldDescriptor ID = new CategoryTableFieldDescriptor(CategoryTableFieldId.ID);
		public static readonly CategoryTableFieldDescriptor CreatedBy = new CategoryTableFieldDescriptor(CategoryTableFieldId.CreatedBy);
		public static readonly CategoryTableFieldDescriptor CreatedOn = new CategoryTableFieldDescriptor(CategoryTableFieldId.CreatedOn);
		public static readonly CategoryTableFieldDescriptor ModifiedBy = new CategoryTableFieldDescriptor(CategoryTableFieldId.ModifiedBy);
		public static readonly CategoryTableFieldDescriptor ModifiedOn = new CategoryTableFieldDescriptor(CategoryTableFieldId.ModifiedOn);
		public static readonly CategoryTableFieldDescriptor Name = new CategoryTableFieldDescriptor(CategoryTableFieldId.Name);
		public static readonly CategoryTableFieldDescriptor ReservedData = new CategoryTableFieldDescriptor(CategoryTableFieldId.ReservedData);
		public static readonly CategoryTableFieldDescriptor StaticIDs = new CategoryTableFieldDescriptor(CategoryTableFieldId.StaticIDs);

		/// <summary>
		/// Passing null options leaves every check in ValueEquals active.
		/// </summary>
		public static bool EntityEquals(Category x, Category y)
		{
			return EntityEquals(x, y, options: null);
		}

		/// <summary>
		/// Null categories are equal only to each other; otherwise every enumerated column must
		/// match through ValueEquals, and then the paths returned by GetPath(true) must match
		/// ordinally.
		/// </summary>
		public static bool EntityEquals(Category x, Category y, CheckCategoryDifferenceOptions options)
		{
			if (x == null)
			{
				return y == null;
			}
			if (y == null)
			{
				return false;
			}

			// Audit columns are left out of this enumeration itself, so they are never compared
			// here, whatever the options say.
			foreach (var descriptor in GetTableFieldDescriptors(includeModificationInfo: false))
			{
				if (!descriptor.ValueEquals(x, y, options))
				{
					return false;
				}
			}

			if (!x.GetPath(true).Equals(y.GetPath(true), StringComparison.Ordinal))
			{
				return false;
			}

			return true;
		}

		public static bool EntityCollectionEquals(ICollection<Category> xs, ICollection<Category> ys)
		{
			return EntityCollectionEquals(xs, ys, options: null);
		}

		/// <summary>
		/// Compares position by position, so the same categories in a different order count as
		/// different.
		/// </summary>
		internal static bool EntityCollectionEquals(ICollection<Category> xs, ICollection<Category> ys, CheckCategoryDifferenceOptions options)
		{
			if (xs == null)
			{
				return ys == null;
			}
			if (ys == null)
			{
				return false;
			}

			if (xs.Count != ys.Count)
			{
				return false;
			}
			if (xs.Count == 0)
			{
				return true;
			}

			for (int i = 0; i < xs.Count; ++i)
			{
				// ElementAt indexes directly when the collection is an IList, and otherwise walks
				// from the start for each position.
				if (!EntityEquals(xs.ElementAt(i), ys.ElementAt(i), options))
				{
					return false;
				}
			}

			return true;
		}

		public static CategoryTableFieldDescriptor GetTableFieldDescriptor(CategoryTableFieldId fieldId)
		{
			return GetTableFieldDescriptor(fieldId.ToString());
		}

		public static CategoryTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
		{
			var descriptor = TryGetTableFieldDescriptor(fieldName);

			if (descriptor == null)
			{
				throw new KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");
			}

			return descriptor;
		}

		public static IEnumerable<CategoryTableFieldDescriptor> GetTableFieldDescriptors(bool includeModificationInfo = false)
		{
			// Order is fixed: ID, then the four audit columns when requested, then Name,
			// ReservedData and StaticIDs.
			yield return ID;
			if (includeModificationInfo)
			{
				yield return CreatedBy;
				yield return CreatedOn;
				yield return ModifiedBy;
				yield return ModifiedOn;
			}
			yield return Name;
			yield return ReservedData;
			yield return StaticIDs;
		}

		/// <summary>
		/// The loading subsets (Category, CategoryWithoutHierarchy) always include creation and
		/// modification info and ignore the flag; CategoryCloudDbXml honours the flag and drops
		/// virtual fields. Any other subset throws.
		/// </summary>
		public static IEnumerable<CategoryTableFieldDescriptor> GetTableFieldDescriptors(CloudProjectSubset subset, bool includeModificationInfo = false)
		{
			// Because this is an iterator, nothing runs until enumeration, so an unsupported
			// subset throws NotImplementedException on the first MoveNext rather than at the call.
			switch(subset)
			{
				case
				CloudProjectSubset.Category
				:
				case
				CloudProjectSubset.CategoryWithoutHierarchy
				:
					foreach(var descriptor in GetTableFieldDescriptors(includeModificationInfo: true))
					{
						yield return descriptor;
					}
					yield break;

				case
				CloudProjectSubset.CategoryCloudDbXml
				:
					foreach(var descriptor in GetTableFieldDescriptors(includeModificationInfo))
					{
						if (!descriptor.IsVirtual)
						{
							yield return descriptor;
						}
					}
					yield break;
			}
			throw new NotImplementedException("CategoryTableFieldDescriptor.GetTableFieldDescriptors not implemented for CloudProjectSubset.{0}".FormatString(subset));
		}
		/// <summary>
		/// Names are matched exactly and case-sensitively; a null or unknown name returns null.
		/// </summary>
		public static CategoryTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
		{
			switch(fieldName)
			{
				case
				"ID"
				: return ID;

				case
				"CreatedBy"
				: return CreatedBy;

				case
				"CreatedOn"
				: return CreatedOn;

				case
				"ModifiedBy"
				: return ModifiedBy;

				case
				"ModifiedOn"
				: return ModifiedOn;

				case
				"Name"
				: return Name;

				case
				"ReservedData"
				: return ReservedData;

				case
				"StaticIDs"
				: return StaticIDs;

				default:
					return null;
			}
		}
		#endregion

		public CategoryPropertyDescriptor CorrespondingPropertyDescriptor
		{
			get
			{
				switch (FieldId)
				{
					case CategoryTableFieldId.ID:
						return CategoryPropertyDescriptor.Id;
					case CategoryTableFieldId.CreatedBy:
						return CategoryPropertyDescriptor.CreatedBy;
					case CategoryTableFieldId.CreatedOn:
						return CategoryPropertyDescriptor.CreatedOn;
					case CategoryTableFieldId.ModifiedBy:
						return CategoryPropertyDescriptor.ModifiedBy;
					case CategoryTableFieldId.ModifiedOn:
						return CategoryPropertyDescriptor.ModifiedOn;
                    case CategoryTableFieldId.Name:
                        return CategoryPropertyDescriptor.Name;
					// ReservedData has no property descriptor, so it returns null; a field id
					// missing from this switch throws.
					case CategoryTableFieldId.ReservedData:
						return null;
                    case CategoryTableFieldId.StaticIDs:
                        return CategoryPropertyDescriptor.StaticIds;
                    default:
						throw new NotImplementedException("Which CategoryTableFieldId has been forgotten here?");
				}
			}
		}

		public override Type DataType
		{
			get
			{
				// StaticIDs is stored as JSON text, hence string; all other columns keep the base
				// type.
				switch(FieldId)
				{
					case
                    CategoryTableFieldId.Name
					:
					case
                    CategoryTableFieldId.ReservedData
					:
					case
					CategoryTableFieldId.StaticIDs
					:
						return typeof(string);
				}
				return base.DataType;
			}
		}

		public CategoryTableFieldId FieldId { get; private set; }

		public override bool IsCreationOrModificationInfo
		{
			get
			{
				// Marks the four audit columns; ValueEquals uses this flag to skip them when the
				// options turn audit checks off.
				switch(FieldId)
				{
					case
					CategoryTableFieldId.CreatedBy
					:
					case
					CategoryTableFieldId.CreatedOn
					:
					case
					CategoryTableFieldId.ModifiedBy
					:
					case
					CategoryTableFieldId.ModifiedOn
					:
						return true;
				}
				return base.IsCreationOrModificationInfo;
			}
		}

		public object GetValueForDb(Category item)
		{
			switch (FieldId)
			{
				case CategoryTableFieldId.Name:
					return DatabaseUtility.GetDBValue(item._valueData.Name);
				case CategoryTableFieldId.ReservedData:
					return DatabaseUtility.GetDBValue(item._valueData.ReservedData);
				case CategoryTableFieldId.StaticIDs:
					// The id list is written as JSON in the Database serialization context, the
					// same format that SetValueFromDb and WillUpdate deserialize.
					return DatabaseUtility.GetDBValue(CitaviJsonConvert.SerializeObject(item._valueData.StaticIds, CitaviSerializationContextType.Database));
			}
			return base.GetValueForDb(item);
		}

		public override bool IncludeInXmlExport(WriteProjectDataToXmlSettings settings)
		{
			// Without settings every column is exported; with settings, the audit columns follow
			// WriteCreationAndModificationInfo and the others defer to the base.
			if (settings == null)
			{
				return true;
			}

			switch(FieldId)
			{
				case
				CategoryTableFieldId.CreatedBy
				:
				case
				CategoryTableFieldId.CreatedOn
				:
				case
				CategoryTableFieldId.ModifiedBy
				:
				case
				CategoryTableFieldId.ModifiedOn
				:
					return settings.WriteCreationAndModificationInfo;
			}
			return base.IncludeInXmlExport(settings);
		}

		public void SetValueFromDb(Category item, object value)
		{
			switch (FieldId)
			{
				case CategoryTableFieldId.Name:
                    item._valueData.Name = (value != null ? value.ToString() : null);
					return;
				case CategoryTableFieldId.ReservedData:
					item._valueData.ReservedData = (value != null ? value.ToString() : null);
					return;
				case CategoryTableFieldId.StaticIDs:
					// A null or empty value yields an empty list instead of a deserialized one.
					List<Guid> staticIds = (string.IsNullOrEmpty((value != null ? value.ToString() : null)) ? new List<Guid>() : CitaviJsonConvert.DeserializeObject<List<Guid>>((value != null ? value.ToString() : null)));
					// In multi-user sync the incoming ids are merged with the existing ones
					// through the StaticIds property; otherwise they are appended straight to the
					// backing list in _valueData. Either way, the existing ids are kept, not
					// replaced.
					if (item.Project?.PersistenceManager?.IsMultiUserSync ?? false)
					{
						item.StaticIds = item.StaticIds.Concat(staticIds);
					}
					else
					{
						item._valueData.StaticIds.AddRange(staticIds);
					}
					return;
			}
			base.SetValueFromDb(item, value);
		}

		public bool ValueEquals(Category x, Category y)
		{
			return ValueEquals(x, y, options: null);
		}

		public bool ValueEquals(Category x, Category y, CheckCategoryDifferenceOptions options)
		{
			if (IsVirtual)
			{
				return true;
			}

			if (DataType == typeof(Guid))
			{
				// The value comes from a cross table and is assumed to be equal at this point.
				return true;
			}

			// With null options both checks below stay active: options?.X is then null, and null
			// == false is false, so nothing is skipped.
			if (options?.CheckCreationAndModificationInfo == false && IsCreationOrModificationInfo)
			{
				return true;
			}
			if (options?.CheckStaticIds == false && FieldId == CategoryTableFieldId.StaticIDs)
			{
				return true;
			}

			// Remaining columns compare their database values, so StaticIDs is compared as its
			// serialized JSON text.
			var xValueForDb = GetValueForDb(x);
			var yValueForDb = GetValueForDb(y);

			return base.ValueEquals(xValueForDb, yValueForDb);
		}

		internal bool WillUpdate(Category item, object value)
		{
			// Tells whether the incoming database value differs from what the item holds for the
			// three value columns; other columns defer to the base.
			switch (FieldId)
			{
				case CategoryTableFieldId.Name:
					return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals((value != null ? value.ToString() : null), item._valueData.Name);
				case CategoryTableFieldId.ReservedData:
					return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals((value != null ? value.ToString() : null), item._valueData.ReservedData);
				case CategoryTableFieldId.StaticIDs:
					List<Guid> staticIds = (string.IsNullOrEmpty((value != null ? value.ToString() : null)) ? new List<Guid>() : CitaviJsonConvert.DeserializeObject<List<Guid>>((value != null ? value.ToString() : null)));
					if (item.Project?.PersistenceManager?.IsMultiUserSync ?? false)
					{
						// Under sync, the expected result is the distinct union of current and
						// incoming ids, compared in order with the stored list; without sync, the
						// incoming list alone is compared.
						IEnumerable<Guid> newValue = item.StaticIds.Concat(staticIds).Distinct();
						return !SequenceEqualityComparer<Guid>.Default.Equals(newValue, item._valueData.StaticIds);
					}
					else
					{
						return !SequenceEqualityComparer<Guid>.Default.Equals(staticIds, item._valueData.StaticIds);
					}
			}
			return base.WillUpdate(item, value);
		}
		/// <summary>
		/// Exposes the typed property descriptor through the interface, including the null for
		/// ReservedData.
		/// </summary>
		ICitaviPropertyDescriptor ITableFieldDescriptor<Category >.CorrespondingPropertyDescriptor => CorrespondingPropertyDescriptor;
	}
}
