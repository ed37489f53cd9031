/*
 * Describes each database column of a task item and converts values between a TaskItem and its
 * row. The private constructor builds a fixed set of static instances, one per
 * TaskItemTableFieldId. Each instance switches on its FieldId to report its data type, default,
 * SQL type, export rule and matching property descriptor. GetValueForDb and SetValueFromDb read
 * and write the item's _valueData and _reference, and WillUpdate tells in advance whether a given
 * value would change the item. The static EntityEquals methods walk the descriptors from
 * GetTableFieldDescriptors and call ValueEquals on each, which compares GetValueForDb results,
 * while unhandled cases fall through to TableFieldDescriptor.
 */
#pragma warning disable CS1591, CS0108
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZenlaNia.Citavi.Metadata
{
	internal class TaskItemTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<TaskItem>
	{
	#region Fields
	
		/// <summary>
		/// The constructor is private, so these static instances are the only descriptors, one
		/// object per column.
		/// </summary>
		public static readonly TaskItemTableFieldDescriptor ID = new TaskItemTableFieldDescriptor(TaskItemTableFieldId.ID);

		public static readonly TaskItemTableFieldDescriptor CreatedBy = new TaskItemTableFieldDescriptor(TaskItemTableFieldId.CreatedBy);
		public static readonly TaskItemTableFieldDescriptor CreatedOn = new TaskItemTableFieldDescriptor(TaskItemTableFieldId.CreatedOn);
		public static readonly TaskItemTableFieldDescriptor ModifiedBy = new TaskItemTableFieldDescriptor(TaskItemTableFieldId.ModifiedBy);
		public static readonly TaskItemTableFieldDescriptor ModifiedOn = new TaskItemTableFieldDescriptor(TaskItemTableFieldId.ModifiedOn);
		public static readonly TaskItemTableFieldDescriptor AnnotationId = new TaskItemTableFieldDescriptor(TaskItemTableFieldId.AnnotationId);
		public static readonly TaskItemTableFieldDescriptor DueDate = new TaskItemTableFieldDescriptor(TaskItemTableFieldId.DueDate);
		public static readonly TaskItemTableFieldDescriptor Importance = new TaskItemTableFieldDescriptor(TaskItemTableFieldId.Importance);
		public static readonly TaskItemTableFieldDescriptor Name = new TaskItemTableFieldDescriptor(TaskItemTableFieldId.Name);
		public static readonly TaskItemTableFieldDescriptor NameId = new TaskItemTableFieldDescriptor(TaskItemTableFieldId.NameId);
		public static readonly TaskItemTableFieldDescriptor Notes = new TaskItemTableFieldDescriptor(TaskItemTableFieldId.Notes);
		public static readonly TaskItemTableFieldDescriptor ReferenceID = new TaskItemTableFieldDescriptor(TaskItemTableFieldId.ReferenceID);
		public static readonly TaskItemTableFieldDescriptor ReservedData = new TaskItemTableFieldDescriptor(TaskItemTableFieldId.ReservedData);
		public static readonly TaskItemTableFieldDescriptor State = new TaskItemTableFieldDescriptor(TaskItemTableFieldId.State);
		public static readonly TaskItemTableFieldDescriptor AssignedTo = new TaskItemTableFieldDescriptor(TaskItemTableFieldId.AssignedTo);
		public static readonly TaskItemTableFieldDescriptor AssignedOn = new TaskItemTableFieldDescriptor(TaskItemTableFieldId.AssignedOn);

	#endregion
	
	#region Constructors
  
		/// <summary>
		/// Passes the id to the base and also keeps it typed as TaskItemTableFieldId, which every
		/// switch below reads.
		/// </summary>
		private TaskItemTableFieldDescriptor(TaskItemTableFieldId fieldId) : base(fieldId)
		{			
			FieldId = fieldId;
		}

	#endregion
	
	#region Methods

		/// <summary>
		/// Passes no options, so the four created and modified fields are treated as equal.
		/// </summary>
		public static bool EntityEquals(TaskItem x, TaskItem y)
		{
			return EntityEquals(x, y, null);
		}

		/// <summary>
		/// Two nulls are equal and one null is not. Otherwise the items are equal only if every
		/// field from GetTableFieldDescriptors(true) matches. Modification info is compared only
		/// when the options ask for it.
		/// </summary>
		public static bool EntityEquals(TaskItem x, TaskItem y, CheckTaskItemDifferenceOptions options)
		{
			if(x == null) return y == null;
			if(y == null) return false;
		
			// Asks for the full list, including the modification fields, and lets ValueEquals
			// decide whether those count. The loop stops at the first field that differs.
			foreach (var field in GetTableFieldDescriptors(true))
			{
				if (field.ValueEquals(x, y, options) == false)
				{
					return false;
				}
			}
		
			return true;
		}

		public static bool EntityCollectionEquals(System.Collections.Generic.ICollection<TaskItem> xs, System.Collections.Generic.ICollection<TaskItem> ys)
		{
			// The public entry point; it passes null options, so creation and modification info is
			// ignored.
			return EntityCollectionEquals(xs, ys, null);
		}
				
		internal static bool EntityCollectionEquals(System.Collections.Generic.ICollection<TaskItem> xs, System.Collections.Generic.ICollection<TaskItem> ys, CheckTaskItemDifferenceOptions options)
		{
			if (xs == null) return ys == null;
			if (ys == null) return false;

			// Different counts end the check before any item is compared.
			if (xs.Count != ys.Count)
				return false;

			// Two empty collections are equal.
			if (xs.Count == 0)
				return true;

			// Compares by position, so [a, b] against [b, a] is false even though both hold the
			// same items, because element i is matched only with element i.
			for (int i = 0; i < xs.Count; i++)
			{
				if (EntityEquals(xs.ElementAt(i), ys.ElementAt(i), options) == false)
				{
					return false;
				}
			}

			return true;
		}

		public override string GetSql()
        {
            // AnnotationId has no column of its own. It is read through a subquery that takes the
            // TargetID of the EntityLink whose source is this row and whose Indication is
            // 'PdfTaskItem', so the outer query must alias the task item table as a.
            if(FieldId == TaskItemTableFieldId.AnnotationId)
            {
                return "(SELECT el.TargetID FROM [Schema].EntityLink el WHERE el.SourceID = a.ID AND el.Indication = 'PdfTaskItem' ) AnnotationID";
            }

            return base.GetSql();
        }

        public static TaskItemTableFieldDescriptor GetTableFieldDescriptor(TaskItemTableFieldId fieldId)
		{
			// Relies on each enum member's name matching a case in TryGetTableFieldDescriptor; for
			// example, TaskItemTableFieldId.DueDate becomes "DueDate".
			return GetTableFieldDescriptor(fieldId.ToString());
		}

		public static TaskItemTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
		{
			var field = TryGetTableFieldDescriptor(fieldName);
			
			// Unlike TryGetTableFieldDescriptor, an unknown name throws KeyNotFoundException
			// instead of returning null.
			if(field == null)
			{
				throw new System.Collections.Generic.KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");
			}

			return field;
		}
		
		/// <summary>
		/// Yields 12 descriptors, or 16 when includeModificationInfo is true, with the four created
		/// and modified fields placed right after ID and ReferenceID. This is also the order in
		/// which EntityEquals checks the fields.
		/// </summary>
		public static System.Collections.Generic.IEnumerable<TaskItemTableFieldDescriptor> GetTableFieldDescriptors(bool includeModificationInfo = false)

		{
			yield return ID;
			yield return ReferenceID;

			if (includeModificationInfo)
			{
				yield return CreatedBy;
				yield return CreatedOn;
				yield return ModifiedBy;
				yield return ModifiedOn;
			}
			yield return AnnotationId;
			yield return DueDate;
			yield return Importance;
			yield return Name;
			yield return NameId;
			yield return Notes;
			yield return ReservedData;
			yield return State;
			yield return AssignedTo;
			yield return AssignedOn;
			
		}

		public static System.Collections.Generic.IEnumerable<TaskItemTableFieldDescriptor> GetTableFieldDescriptors(CloudProjectSubset subset, bool includeModificationInfo = false)
		{
			switch (subset)
			{
				case CloudProjectSubset.TaskItemCloudDbXml:
					foreach (var item in GetTableFieldDescriptors(includeModificationInfo))
					{
						// Keeps only fields that are not virtual; AnnotationId is the one field
						// this class marks virtual, so it is dropped.
						if (item.IsVirtual == false)
							yield return item;
					}
					break;
				case CloudProjectSubset.TaskItemCore:
				case CloudProjectSubset.TaskItemFull:
				case CloudProjectSubset.TaskItemNavigation:
				case CloudProjectSubset.TaskItemFullDesktop:
					// These four subsets always include the created and modified fields, whatever
					// includeModificationInfo says. They leave out AnnotationId and NameId, which
					// gives 14 descriptors.
					foreach (var item in CollectionUtility.Except(GetTableFieldDescriptors(true), new TaskItemTableFieldDescriptor[]{

							AnnotationId,
							NameId

					}))
					{
						yield return item;
					}
					break;
				case CloudProjectSubset.TaskItemId:
					yield return ID;
					break;
				default:
					// Any subset not listed above throws.
					throw new System.NotImplementedException("TaskItemTableFieldDescriptor.GetTableFieldDescriptors not implemented for CloudProjectSubset." + subset);
			}
		}

		public static TaskItemTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
		{
			// Matches names case-sensitively, so "name" falls to the default and returns null, as
			// any unknown name does.
			switch (fieldName)
			{
				case "AssignedTo":
					return AssignedTo;
				case "AssignedOn":
					return AssignedOn;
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
				case "AnnotationId":
					return AnnotationId;
				case "DueDate":
					return DueDate;
				case "Importance":
					return Importance;
				case "Name":
					return Name;
				case "NameId":
					return NameId;
				case "Notes":
					return Notes;
				case "ReferenceID":
					return ReferenceID;
				case "ReservedData":
					return ReservedData;
				case "State":
					return State;
				default:
					return null;
			}
		}
		
		/// <summary>
		/// Returns this column's value in the form stored in the database; the Importance and State
		/// enums are written as 16-bit integers.
		/// </summary>
		public object GetValueForDb(TaskItem item)
		{
			switch(FieldId)
			{
				case TaskItemTableFieldId.DueDate:
					return item._valueData.DueDate.GetDBValue();
				case TaskItemTableFieldId.Importance:
					return System.Convert.ToInt16(item._valueData.Importance);
				case TaskItemTableFieldId.Name:
					return item._valueData.Name.GetDBValue();
				case TaskItemTableFieldId.NameId:
					{
						// NameId is the SHA-1 hash of the lowercased Name, so "Draft" and "DRAFT"
						// give the same NameId.
						var valueForHashNotNull = item._valueData.Name;
						return ZenlaNia.Security.SecurityUtility.GetSha1Hash(valueForHashNotNull.ToLowerInvariant());
					}
				case TaskItemTableFieldId.Notes:
					return item._valueData.Notes.GetDBValue();
				case TaskItemTableFieldId.ReferenceID:
					switch (item.Project.ProjectType)
                    {
                        case ProjectType.DesktopSqlServer:
                            break;
                        default:
                            break;
                    }
					// A task item with no reference writes DBNull rather than an empty Guid.
					if(item._reference != null)
					    return item._reference.Id;
					return System.DBNull.Value;
				case TaskItemTableFieldId.ReservedData:
					return item._valueData.ReservedData.GetDBValue();
				case TaskItemTableFieldId.State:
					return System.Convert.ToInt16(item._valueData.State);
				case TaskItemTableFieldId.AssignedTo:
					return item._valueData.AssignedTo.GetDBValue();
				case TaskItemTableFieldId.AssignedOn:
					return item._valueData.AssignedOn.GetDBValue();
				default:
					// ID and the created and modified fields are handled by the base class.
					return base.GetValueForDb(item);
			}
		}
		public override System.Type DataType
		{
			get
			{
				// DueDate may be null, while AssignedOn is a plain DateTime. The Guid cases matter
				// to ValueEquals, which skips any field typed as Guid.
				switch(FieldId)
				{
					case TaskItemTableFieldId.DueDate:
						return typeof(System.Nullable<System.DateTime>);
					case TaskItemTableFieldId.AssignedOn:
						return typeof(System.DateTime);
					case TaskItemTableFieldId.Name:
					case TaskItemTableFieldId.NameId:
					case TaskItemTableFieldId.Notes:
					case TaskItemTableFieldId.ReservedData:
					case TaskItemTableFieldId.AssignedTo:
						return typeof(string);
					case TaskItemTableFieldId.Importance:
					case TaskItemTableFieldId.State:
						return typeof(int);
					case TaskItemTableFieldId.AnnotationId:
					case TaskItemTableFieldId.ReferenceID:
						return typeof(System.Guid);
					default:
						return base.DataType;
				}
			}
		}
		public override object DefaultValue
		{
			get
			{
				// Both enum columns default to 0; every other column uses the base default.
				switch(FieldId)
				{
					case TaskItemTableFieldId.Importance:
						return 0;
					case TaskItemTableFieldId.State:
						return 0;
					default:
						return base.DefaultValue;
				}
			}
		}
		public TaskItemPropertyDescriptor CorrespondingPropertyDescriptor
		{
			get
			{
				// AnnotationId, NameId and ReservedData map to no property, so callers must handle
				// null. Any id without a case throws, so a new TaskItemTableFieldId needs a case
				// added here.
				switch(FieldId)
				{
					case TaskItemTableFieldId.ID:
						return TaskItemPropertyDescriptor.Id;
					case TaskItemTableFieldId.CreatedBy:
						return TaskItemPropertyDescriptor.CreatedBy;
					case TaskItemTableFieldId.CreatedOn:
						return TaskItemPropertyDescriptor.CreatedOn;
					case TaskItemTableFieldId.ModifiedBy:
						return TaskItemPropertyDescriptor.ModifiedBy;
					case TaskItemTableFieldId.ModifiedOn:
						return TaskItemPropertyDescriptor.ModifiedOn;
					case TaskItemTableFieldId.AnnotationId:
						return null;
					case TaskItemTableFieldId.DueDate:
						return TaskItemPropertyDescriptor.DueDate;
					case TaskItemTableFieldId.Importance:
						return TaskItemPropertyDescriptor.Importance;
					case TaskItemTableFieldId.Name:
						return TaskItemPropertyDescriptor.Name;
					case TaskItemTableFieldId.NameId:
						return null;
					case TaskItemTableFieldId.Notes:
						return TaskItemPropertyDescriptor.Notes;
					case TaskItemTableFieldId.ReferenceID:
						return TaskItemPropertyDescriptor.Reference;
					case TaskItemTableFieldId.ReservedData:
						return null;
					case TaskItemTableFieldId.State:
						return TaskItemPropertyDescriptor.State;
					case TaskItemTableFieldId.AssignedTo:
						return TaskItemPropertyDescriptor.AssignedTo;
					case TaskItemTableFieldId.AssignedOn:
						return TaskItemPropertyDescriptor.AssignedOn;
					default:
						throw new System.NotImplementedException("Which TaskItemTableFieldId has been forgotten here?");
				}
			}
		}

		/// <summary>
		/// Exposes the same descriptor through the interface under its base type.
		/// </summary>
		ICitaviPropertyDescriptor ITableFieldDescriptor<TaskItem>.CorrespondingPropertyDescriptor
		{
			get
			{
				return CorrespondingPropertyDescriptor;
			}
		}

		public TaskItemTableFieldId FieldId { get; private set; }

		public override bool IncludeInXmlExport(WriteProjectDataToXmlSettings settings)
		{
			// A null settings object exports every column.
			if (settings == null)
				return true;

			switch(FieldId)
			{
				// AssignedTo and AssignedOn are always exported, the created and modified fields
				// and Notes only when their setting is true, and AnnotationId never.
				case TaskItemTableFieldId.AssignedTo:
				case TaskItemTableFieldId.AssignedOn:
					return true;
				case TaskItemTableFieldId.CreatedBy:
				case TaskItemTableFieldId.CreatedOn:
				case TaskItemTableFieldId.ModifiedBy:
				case TaskItemTableFieldId.ModifiedOn:
					return settings.WriteCreationAndModificationInfo == true;
				case TaskItemTableFieldId.Notes:
					return settings.WriteNotes == true;
				case TaskItemTableFieldId.AnnotationId:
					return false;
				default:
					return base.IncludeInXmlExport(settings);
			}
		}

		public override bool IsCreationOrModificationInfo
		{
			get
			{
				switch(FieldId)
				{
					case TaskItemTableFieldId.CreatedBy:
					case TaskItemTableFieldId.CreatedOn:
					case TaskItemTableFieldId.ModifiedBy:
					case TaskItemTableFieldId.ModifiedOn:
						return true;
					default:
						return base.IsCreationOrModificationInfo;
				}
			}
		}

		public override bool IsVirtual
		{
			get
			{
				// Only AnnotationId is virtual here, since its value comes from the GetSql
				// subquery. ValueEquals therefore skips it, and the TaskItemCloudDbXml subset
				// drops it.
				switch(FieldId)
				{
					case TaskItemTableFieldId.AnnotationId:
						return true;
					default:
						return base.IsVirtual;
				}
			}
		}

		public override int SqlDbLength
		{
			get
			{
				// NameId is limited to 40; every other column uses the base length.
				switch(FieldId)
				{
					case TaskItemTableFieldId.NameId:
						return 40;
					default:
						return base.SqlDbLength;
				}
			}
		}

		public override System.Data.SqlDbType SqlDbType
		{
			get
			{
				// Importance is stored as SmallInt, State as TinyInt and the NameId hash as
				// VarChar.
				switch(FieldId)
				{
					case TaskItemTableFieldId.Importance:
						return System.Data.SqlDbType.SmallInt;
					case TaskItemTableFieldId.NameId:
						return System.Data.SqlDbType.VarChar;
					case TaskItemTableFieldId.State:
						return System.Data.SqlDbType.TinyInt;
					default:
						return base.SqlDbType;
				}
			}
		}

		public void SetValueFromDb(TaskItem item, object value)
		{
			// Writes a raw database value into the item. String fields keep null as null through
			// ?.ToString().
			switch(FieldId)
			{
				case TaskItemTableFieldId.DueDate:
					value.SetDateValue(v => item._valueData.DueDate = v);
					break;
				case TaskItemTableFieldId.Importance:
					// Middle is passed to SetEnumValue as the fallback for Importance, just as
					// NotStarted is for State.
					value.SetEnumValue<TaskImportance>(v => item._valueData.Importance = v, TaskImportance.Middle);
					break;
				case TaskItemTableFieldId.Name:
					item._valueData.Name = value?.ToString();
					break;
				case TaskItemTableFieldId.Notes:
					item._valueData.Notes = value?.ToString();
					break;
				case TaskItemTableFieldId.ReferenceID:

					Func<System.Guid, Reference> getReferenceById;
					// When the desktop project configuration reports that it is loaded, the
					// reference is looked up in the project's References; otherwise it is looked
					// up in the project's LoadBucket.
					if (item.Project.DesktopProjectConfiguration?.IsLoaded == true)
                        getReferenceById = new Func<System.Guid, Reference>(id => item.Project.References.FindId(id));
					else
                        getReferenceById = new Func<System.Guid, Reference>(id => item.Project.LoadBucket.FindId<Reference>(id));

					// Hands the raw value and the chosen lookup to SetNullableCrossReference, with
					// a setter that stores the result in _reference.
					this.SetNullableCrossReference<TaskItem, Reference>(
						item,
						value,
						getReferenceById,
						(t, r) => t._reference = r);
					break;
				case TaskItemTableFieldId.ReservedData:
					item._valueData.ReservedData = value?.ToString();
					break;
				case TaskItemTableFieldId.State:
					value.SetEnumValue<TaskState>(v => item._valueData.State = v, TaskState.NotStarted);
					break;
				case TaskItemTableFieldId.AssignedTo:
					item._valueData.AssignedTo = value?.ToString();
					break;
				case TaskItemTableFieldId.AssignedOn:
					value.SetDateValue(v => item._valueData.AssignedOn = v);
					break;
				// AnnotationId and NameId are derived from a subquery and a hash, so incoming
				// values for them are dropped.
				case TaskItemTableFieldId.AnnotationId:
					break;
				case TaskItemTableFieldId.NameId:
					break;
				default:
					base.SetValueFromDb(item, value);
					break;
			}
		}
		
		public bool ValueEquals(TaskItem x, TaskItem y)
		{
			return ValueEquals(x, y, null);
		}

		public bool ValueEquals(TaskItem x, TaskItem y, CheckTaskItemDifferenceOptions options)
		{
			// The checks run in order: virtual fields, Guid-typed fields such as ReferenceID, and
			// the four created and modified fields all count as equal. The last group is compared
			// only when options.CheckCreationAndModificationInfo is true, so with null options two
			// items that differ only in ModifiedOn are equal.
			if (IsVirtual)
				return true;

			if (DataType == typeof(System.Guid))
				return true;

			if (options == null || !options.CheckCreationAndModificationInfo)
			{
				if (IsCreationOrModificationInfo)
					return true;
			}
		
			// All other fields compare their database forms, so Name is compared as a stored
			// string and NameId through its hash.
			var xValue = GetValueForDb(x);
			var yValue = GetValueForDb(y);
			return base.ValueEquals(xValue, yValue);
		}

		public bool WillUpdate(TaskItem item, object value)
		{
			// Tells whether SetValueFromDb with this value would change the item, without changing
			// it.
			switch(FieldId)
			{
				case TaskItemTableFieldId.AnnotationId:
					return false;
				case TaskItemTableFieldId.DueDate:
					return value.WillUpdate(() => item._valueData.DueDate);
				case TaskItemTableFieldId.Importance:
					return value.WillUpdate(() => item._valueData.Importance, TaskImportance.Middle);
				case TaskItemTableFieldId.Name:
					// The comparer treats null and empty as equal, so writing "" over a null Name
					// returns false.
					return !Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.Name);
				case TaskItemTableFieldId.NameId:
					// Derived fields never count as an update.
					return false;
				case TaskItemTableFieldId.Notes:
					return !Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.Notes);
				case TaskItemTableFieldId.ReferenceID:
					Func<System.Guid, Reference> getReferenceById;
					// Uses the same lookup choice as SetValueFromDb, so both resolve a reference
					// Guid against the same source.
					if (item.Project.DesktopProjectConfiguration?.IsLoaded == true)
                        getReferenceById = new Func<System.Guid, Reference>(id => item.Project.References.FindId(id));
					else
                        getReferenceById = new Func<System.Guid, Reference>(id => item.Project.LoadBucket.FindId<Reference>(id));

					return this.WillUpdateNullableCrossReference<TaskItem, Reference>(
						item,
						value,
						getReferenceById,
						(a => a._reference));
				case TaskItemTableFieldId.ReservedData:
					return !Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.ReservedData);
				case TaskItemTableFieldId.State:
					return value.WillUpdate(() => item._valueData.State, TaskState.NotStarted);
				case TaskItemTableFieldId.AssignedTo:
					return !Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.AssignedTo);
				case TaskItemTableFieldId.AssignedOn:
					return value.WillUpdate(() => item._valueData.AssignedOn);
				default:
					return base.WillUpdate(item, value);
			}
		}
	
	#endregion
	}
}
#pragma warning restore CS1591, CS0108
