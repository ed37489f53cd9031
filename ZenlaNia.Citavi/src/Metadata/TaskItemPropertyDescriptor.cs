using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using ZenlaNia.Citavi.Comparers;
using ZenlaNia.Resources;
using ZenlaNia.WordProcessing;

namespace ZenlaNia.Citavi.Metadata
{
	/// <summary>
	/// Serializable property descriptor for task items.
	/// </summary>
	[Serializable]
	public sealed class TaskItemPropertyDescriptor : CitaviPropertyDescriptor<TaskItem>, ICitaviPropertyDescriptorInternal, ICitaviPropertyDescriptor, ISerializable, IEquatable<TaskItemPropertyDescriptor>
	{
		#region Properties

		/// <summary>
		/// Gets a property value indicating whether SetValue actually writes the value it receives.
		/// </summary>
		public override bool CanSetValue
		{
			get
			{
				// Only the seven task-specific fields report true; Reference is read-only here,
				// and every other id is treated as a shared entity property and defers to the
				// common descriptor.
				switch (PropertyId)
				{
					case TaskItemPropertyId.AssignedOn:
					case TaskItemPropertyId.AssignedTo:
					case TaskItemPropertyId.DueDate:
					case TaskItemPropertyId.Importance:
					case TaskItemPropertyId.Name:
					case TaskItemPropertyId.Notes:
					case TaskItemPropertyId.State:
						return true;
					case TaskItemPropertyId.Reference:
						return false;
					default:
						// The cast relies on shared ids having the same numeric values in both
						// enums.
						return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).CanSetValue;
				}
			}
		}

		/// <summary>
		/// Gets the TaskItem's type.
		/// </summary>
		public override Type ComponentType
		{
			get { return typeof(TaskItem); }
		}

		/// <summary>
		/// Gets the table descriptor that is equivalent to this property in the database.
		/// Returns null if the two are not equivalent.
		/// </summary>
		internal override ITableFieldDescriptor<TaskItem> CorrespondingTableFieldDescriptor
		{
			get
			{
				// Every TaskItemPropertyId needs a case here; a new id that is not added lands in
				// the default branch and throws at runtime.
				switch (PropertyId)
				{
					case TaskItemPropertyId.Id:             return TaskItemTableFieldDescriptor.ID;
					case TaskItemPropertyId.CreatedBy:      return TaskItemTableFieldDescriptor.CreatedBy;
					case TaskItemPropertyId.CreatedOn:      return TaskItemTableFieldDescriptor.CreatedOn;
					// Computed or navigation properties have no column of their own, so they map
					// to null.
					case TaskItemPropertyId.EntityLinks:    return null;
					case TaskItemPropertyId.FullName:       return null;
					case TaskItemPropertyId.IsBound:        return null;
					case TaskItemPropertyId.ModifiedBy:     return TaskItemTableFieldDescriptor.ModifiedBy;
					case TaskItemPropertyId.ModifiedOn:     return TaskItemTableFieldDescriptor.ModifiedOn;
					case TaskItemPropertyId.Project:        return null;
					case TaskItemPropertyId.AssignedOn:     return TaskItemTableFieldDescriptor.AssignedOn;
					case TaskItemPropertyId.AssignedTo:     return TaskItemTableFieldDescriptor.AssignedTo;
					case TaskItemPropertyId.DueDate:        return TaskItemTableFieldDescriptor.DueDate;
					case TaskItemPropertyId.Importance:     return TaskItemTableFieldDescriptor.Importance;
					case TaskItemPropertyId.Name:           return TaskItemTableFieldDescriptor.Name;
					case TaskItemPropertyId.Notes:          return TaskItemTableFieldDescriptor.Notes;
					// The Reference property is stored as the foreign key column, not as a
					// reference object.
					case TaskItemPropertyId.Reference:      return TaskItemTableFieldDescriptor.ReferenceID;
					case TaskItemPropertyId.State:          return TaskItemTableFieldDescriptor.State;
					default:
						throw new NotImplementedException("Which TaskItemPropertyId has been forgotten here?");
				}
			}
		}

		/// <summary>
		/// Gets the the data type (CLR) of the corresponding TaskItem-property.
		/// </summary>
		public override Type DataType
		{
			get
			{
				switch (PropertyId)
				{
					case TaskItemPropertyId.AssignedTo: return typeof(string);
					case TaskItemPropertyId.AssignedOn: return typeof(DateTime?);
					case TaskItemPropertyId.DueDate: return typeof(DateTime?);
					case TaskItemPropertyId.Importance: return typeof(TaskImportance);
					case TaskItemPropertyId.State: return typeof(TaskState);
					case TaskItemPropertyId.Reference: return typeof(Reference);
					default:
						// Ids from 100 upward are task-specific and are treated as strings if not
						// listed above; lower ids belong to the shared entity range.
						if ((int)PropertyId >= 100) return typeof(string);
						return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).DataType;
				}
			}
		}

		/// <summary>
		/// Gets a property value indicating whether the corresponding property is part of the TaskItem's
		/// unique composite key.
		/// </summary>
		public bool IsPartOfKey { get { return false; } }

		/// <summary>
		/// Gets the id of this property descriptor.
		/// </summary>
		public TaskItemPropertyId PropertyId { get; private set; }

		/// <summary>
		/// Gets the TaskItemPropertyId of this property descriptor.
		/// </summary>
		public override Enum PropertyEnum
		{
			get { return PropertyId; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Cleans the specified value.
		/// </summary>
		/// <param name="value">The value to clean.</param>
		/// <returns>The cleaned value.</returns>
		public string Clean(string value)
		{
			switch (PropertyId)
			{
				// Names must stay on one line, so line breaks are removed; notes keep them and
				// only get the default cleaning.
				case TaskItemPropertyId.Name: return StringUtility.Clean(value, IllegalCharacters.Linebreaks);
				case TaskItemPropertyId.Notes: return StringUtility.Clean(value);
				default: return value;
			}
		}

		/// <summary>
		/// Compares two task items.
		/// </summary>
		/// <param name="x">A TaskItem.</param>
		/// <param name="y">A TaskItem.</param>
		/// <returns>A signed integer indicating the order in which the two task items should appear.</returns>
		public override int Compare(TaskItem x, TaskItem y)
		{
			// Null sorts before any task, and two nulls are equal.
			if (x == null)
			{
				return y == null ? 0 : -1;
			}

			if (y == null)
			{
				return 1;
			}

			switch (PropertyId)
			{
				case TaskItemPropertyId.AssignedOn:
					return x.AssignedOn.CompareTo(y.AssignedOn);
				case TaskItemPropertyId.AssignedTo:
					return StringComparer.CurrentCulture.Compare(x.AssignedTo.GetCompareValue(),
																 y.AssignedTo.GetCompareValue());
				case TaskItemPropertyId.Name:
					// Within a name sort, tasks without a reference come before tasks with one,
					// and names are compared only inside each group.
					if (x.Reference == null && y.Reference != null)
						return -1;
					if (x.Reference != null && y.Reference == null)
						return 1;

					return StringComparer.CurrentCulture.Compare(x.Name.GetCompareValue(), y.Name.GetCompareValue());

				case TaskItemPropertyId.DueDate:
					// Tasks with a due date come first; tasks without one go last and compare as
					// equal to each other.
					if (x.DueDate.HasValue && !y.DueDate.HasValue)
						return -1;
					if (!x.DueDate.HasValue && y.DueDate.HasValue)
						return 1;
					if (x.DueDate.HasValue && y.DueDate.HasValue)
						return x.DueDate.Value.CompareTo(y.DueDate.Value);

					return 0;
				case TaskItemPropertyId.Importance:

					// Negated so that higher importance sorts first.
					return -1 * x.Importance.CompareTo(y.Importance);


				case TaskItemPropertyId.Notes:
					return StringComparer.CurrentCulture.Compare(x.Notes.GetCompareValue(),
																 y.Notes.GetCompareValue());
				case TaskItemPropertyId.Reference:
					// The opposite of the name rule: tasks with a reference come first and tasks
					// without one go last.
					if (x.Reference == null && y.Reference == null)
						return 0;
					if (x.Reference == null && y.Reference != null)
						return 1;
					if (x.Reference != null && y.Reference == null)
						return -1;

					return x.Reference.CompareTo(y.Reference);

				case TaskItemPropertyId.State:
					return x.State.CompareTo(y.State);

				default:
					return
						CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).Compare(x, y);
			}
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		public override bool Equals(object obj)
		{
			// A non-descriptor or null object becomes null, and that gives false.
			return Equals(obj as TaskItemPropertyDescriptor);
		}

		/// <summary>
		/// Determines whether the specified property descriptor is equal to the current property descriptor.
		/// </summary>
		public bool Equals(TaskItemPropertyDescriptor other)
		{
			if ((object)other == null)
				return false;

			// Identity is the property id alone, which matches GetHashCode and the one shared
			// instance per id.
			return PropertyId == other.PropertyId;
		}

		/// <summary>
		/// Gets the property descriptors that relate to the differences between two task items.
		/// </summary>
		/// <param name="x">The first task item to compare.</param>
		/// <param name="y">The second task item to compare.</param>
		public static List<TaskItemPropertyDescriptor> GetDifferences(TaskItem x, TaskItem y)
		{
			// Only the seven settable fields are compared; Reference and the shared entity fields
			// never show up as differences.
			if (x == null)
				throw new ArgumentNullException("x");
			if (y == null)
				throw new ArgumentNullException("y");

			var result = new List<TaskItemPropertyDescriptor>();

			if (!Equals(x._valueData.AssignedOn, y._valueData.AssignedOn))
				result.Add(AssignedOn);
			// Ordinal comparison, so null and empty count as different here, while WillUpdate
			// treats them as equal.
			if (string.CompareOrdinal(x._valueData.AssignedTo, y._valueData.AssignedTo) != 0)
				result.Add(AssignedTo);
			// A missing due date counts as DateTime.MinValue, so null and MinValue do not count as
			// a difference.
			if (DateTime.Compare(x._valueData.DueDate.GetValueOrDefault(DateTime.MinValue), y._valueData.DueDate.GetValueOrDefault(DateTime.MinValue)) != 0)
				result.Add(DueDate);
			if (x._valueData.Importance != y._valueData.Importance)
				result.Add(Importance);
			if (string.CompareOrdinal(x._valueData.Name, y._valueData.Name) != 0)
				result.Add(Name);
			if (string.CompareOrdinal(x._valueData.Notes, y._valueData.Notes) != 0)
				result.Add(Notes);
			if (x._valueData.State != y._valueData.State)
				result.Add(State);

			return result;
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				return PropertyId.GetHashCode();
			}
		}

		/// <summary>
		/// Gets the name of this property descriptor (localized).
		/// </summary>
		/// <param name="shortVersion">Determines whether to return the short or the long version of the name. The short
		/// version is not meant to be shortened by the CLR. It is a semantically different name that better suits
		/// space-constrained requirements, i. e. datagrid columns.</param>
		/// <param name="culture">The culture to use when returning the localized string.</param>
		public override string GetNameLocalized(bool shortVersion = false, CultureInfo culture = null)
		{
			// Shared ids below 100 take their names from the common descriptor; task ids use the
			// resource key built from "TaskItem" and the enum name.
			if ((int)PropertyId < 100)
				return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).GetNameLocalized(shortVersion, culture);
			return ResourceHelper.GetPropertyName(typeof(TaskItem).Name, PropertyId.ToString(), culture);
		}

		/// <summary>
		/// Gets the name of this property descriptor (localized).
		/// </summary>
		/// <param name="shortVersion">Determines whether to return the short or the long version of the name. The short
		/// version is not meant to be shortened by the CLR. It is a semantically different name that better suits
		/// space-constrained requirements, i. e. datagrid columns.</param>
		public string GetNameLocalized(bool shortVersion)
		{
			return GetNameLocalized(shortVersion, (CultureInfo)null);
		}

		/// <summary>
		/// Gets a TaskItemPropertyDescriptor by property id.
		/// </summary>
		/// <param name="propertyId">The property id.</param>
		public static TaskItemPropertyDescriptor GetPropertyDescriptor(TaskItemPropertyId propertyId)
		{
			// The lookup goes through the enum's name, so every id must also have a matching case
			// in TryGetPropertyDescriptor or this throws.
			var result = TryGetPropertyDescriptor(propertyId.ToString());

			if (ReferenceEquals(result, null))
				throw new KeyNotFoundException(string.Format("PropertyDescriptor {0} does not exist.", propertyId));

			return result;
		}

		/// <summary>
		/// Gets a TaskItemPropertyDescriptor by property id or name.
		/// </summary>
		/// <param name="propertyId">The property id.</param>
		public static TaskItemPropertyDescriptor GetPropertyDescriptor(string propertyId)
		{
			TaskItemPropertyId propertyEnum;
			if (propertyId.TryParseEnum(out propertyEnum))
				return GetPropertyDescriptor(propertyEnum);

			throw new KeyNotFoundException("PropertyDescriptor " + propertyId + " does not exist.");
		}

		/// <summary>
		/// Gets the instances of <see cref="TaskItemPropertyDescriptor"/> with the specified names.
		/// </summary>
		/// <param name="propertyNames">The names of the properties to return. If null or empty, no property descriptors are returned.</param>
		public static IEnumerable<TaskItemPropertyDescriptor> GetPropertyDescriptors(IEnumerable<string> propertyNames)
		{
			if (propertyNames == null || !propertyNames.Any())
				return Enumerable.Empty<TaskItemPropertyDescriptor>();

			// The name "Reset" stands for every descriptor that can be set, and any other names in
			// the list are then ignored.
			if (propertyNames.Contains("Reset"))
				return GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue);

			// This is deferred, so an unknown name throws only when the result is enumerated.
			return propertyNames.Select(propertyName => GetPropertyDescriptor(propertyName));
		}

		/// <summary>
		/// Gets all instances of <see cref="TaskItemPropertyDescriptor"/>.
		/// </summary>
		public static IEnumerable<TaskItemPropertyDescriptor> GetPropertyDescriptors()
		{
			yield return CreatedBy;
			yield return CreatedOn;
			yield return DueDate;
			yield return EntityLinks;
			yield return FullName;
			yield return Id;
			yield return Importance;
			yield return IsBound;
			yield return ModifiedBy;
			yield return ModifiedOn;
			yield return Name;
			yield return Notes;
			yield return Project;
			yield return Reference;
			yield return State;

			yield return AssignedTo;
			yield return AssignedOn;
		}

		/// <summary>
		/// Returns the value of the corresponding TaskItem.
		/// </summary>
		/// <param name="item">The source TaskItem.</param>
		public override object GetValue(TaskItem item)
		{
			switch (PropertyId)
			{
				case TaskItemPropertyId.AssignedOn:
					return item.AssignedOn;
				case TaskItemPropertyId.AssignedTo:
					return item.AssignedTo;
				case TaskItemPropertyId.DueDate:
					return item.DueDate;
				case TaskItemPropertyId.Importance:
					return item.Importance;
				case TaskItemPropertyId.Name:
					return item.Name;
				case TaskItemPropertyId.Notes:
					return item.Notes;
				case TaskItemPropertyId.Reference:
					// The value is discarded; the line only reads item.Project.ProjectType before
					// the reference is returned, and throws if Project is null.
					var dummy = item.Project.ProjectType;
					return item.Reference;
				case TaskItemPropertyId.State:
					return item.State;
				default:
					return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).GetValue(item);
			}
		}

		/// <summary>
		/// Sets the value of the corresponding TaskItem-property.
		/// </summary>
		/// <param name="item">The TaskItem on which to set the value.</param>
		/// <param name="value">The value to set.</param>
		public override void SetValue(TaskItem item, object value)
		{
			switch (PropertyId)
			{
				case TaskItemPropertyId.AssignedOn:
					// Assignment-date values are passed to SetDateValue with DateTime.MinValue as
					// the extra argument; the due date is not.
					value.SetDateValue(v => item.AssignedOn = v, DateTime.MinValue);
					break;
				case TaskItemPropertyId.AssignedTo:
					item.AssignedTo = value != null ? value.ToString() : null;
					break;
				case TaskItemPropertyId.DueDate:
					value.SetDateValue(v => item.DueDate = v);
					break;
				case TaskItemPropertyId.Importance:
					// The enum defaults are passed to the helper: Middle for Importance and
					// NotStarted for State.
					value.SetEnumValue(v => item.Importance = v, TaskImportance.Middle);
					break;
				case TaskItemPropertyId.Name:
					item.Name = value != null ? value.ToString() : null;
					break;
				case TaskItemPropertyId.Notes:
					item.Notes = value != null ? value.ToString() : null;
					break;
				case TaskItemPropertyId.State:
					value.SetEnumValue(v => item.State = v, TaskState.NotStarted);
					break;
				default:
					// Only the settable ids are handled; Reference and the shared fields throw,
					// which matches CanSetValue returning false for Reference.
					throw new NotImplementedException(string.Format("{0}.{1} is not implemented in {2}.{3}.", nameof(PropertyId), PropertyId, GetType().Name, "SetValue"));
			}
		}

		/// <summary>
		/// Tries to get a TaskItemPropertyDescriptor by property id or name. Returns null if no property descriptor with that id exists.
		/// </summary>
		/// <param name="propertyName">The property id or name.</param>
		public static TaskItemPropertyDescriptor TryGetPropertyDescriptor(string propertyName)
		{
			switch (propertyName)
			{
				case "AssignedOn": return AssignedOn;
				case "AssignedTo": return AssignedTo;
				case "CreatedBy": return CreatedBy;
				case "CreatedOn": return CreatedOn;
				case "DueDate": return DueDate;
				case "EntityLinks": return EntityLinks;
				case "FullName": return FullName;
				case "Id": return Id;
				case "Importance": return Importance;
				case "IsBound": return IsBound;
				case "ModifiedBy": return ModifiedBy;
				case "ModifiedOn": return ModifiedOn;
				case "Name": return Name;
				case "Notes": return Notes;
				case "Project": return Project;
				case "Reference":
				// "ReferenceId" is accepted as another name for Reference, matching the
				// ReferenceID column.
				case "ReferenceId": return Reference;
				case "State": return State;
				default: return null;
			}
		}

		/// <summary>
		/// Returns a value indicating whether calling SetValue will result in a change on item.
		/// </summary>
		/// <param name="item">The item to check.</param>
		/// <param name="value">The value to set.</param>
		internal bool WillUpdate(TaskItem item, object value)
		{
			switch (PropertyId)
			{
				case TaskItemPropertyId.AssignedOn:
					// The defaults passed here must match those in SetValue, or WillUpdate and
					// SetValue will disagree.
					return value.WillUpdate(() => item.AssignedOn, DateTime.MinValue);
				case TaskItemPropertyId.AssignedTo:
					// Null and empty strings count as equal, so clearing an empty field is not
					// reported as a change.
					return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value != null ? value.ToString() : null, item.AssignedTo);
				case TaskItemPropertyId.DueDate:
					return value.WillUpdate(() => item.DueDate);
				case TaskItemPropertyId.Importance:
					return value.WillUpdate(() => item.Importance, TaskImportance.Middle);
				case TaskItemPropertyId.Name:
					return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value != null ? value.ToString() : null, item.Name);
				case TaskItemPropertyId.Notes:
					return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value != null ? value.ToString() : null, item.Notes);
				case TaskItemPropertyId.State:
					return value.WillUpdate(() => item.State, TaskState.NotStarted);
				default:
					// The message names SetValue even though it is thrown from WillUpdate.
					throw new NotImplementedException(string.Format("{0}.{1} is not implemented in {2}.{3}.", nameof(PropertyId), PropertyId, GetType().Name, "SetValue"));
			}
		}
		#endregion

		#region ICitaviPropertyDescriptor implementation

		int ICitaviPropertyDescriptor.Compare(object x, object y)
		{
			return Compare(x as TaskItem, y as TaskItem);
		}

		string ICitaviPropertyDescriptor.GetNameLocalized(object item, bool shortVersion)
		{
			var task = item as TaskItem;
			// When the item is not null but is not a TaskItem, task is null and the per-item
			// overload is called with null.
			return ReferenceEquals(item, null) ? GetNameLocalized(shortVersion) : GetNameLocalized(task, shortVersion);
		}

		object ICitaviPropertyDescriptor.GetValue(object item)
		{
			var task = item as TaskItem;
			return ReferenceEquals(item, null) ? null : GetValue(task);
		}

		async Task<string> ICitaviPropertyDescriptor.GetValueAsStringAsync(object item)
		{
			TaskItem task = item as TaskItem;

			if (ReferenceEquals(item, null))
				return string.Empty;

			// User fields are resolved to the user's full name, which needs an asynchronous
			// lookup.
			if (PropertyId == TaskItemPropertyId.AssignedTo)
				return (await task.GetAssignedAsync()).FullName;
			if (PropertyId == TaskItemPropertyId.CreatedBy)
				return (await task.GetCreatedAsync()).FullName;
			if (PropertyId == TaskItemPropertyId.ModifiedBy)
				return (await task.GetModifiedAsync()).FullName;

			return GetValueAsString(task);
		}

		void ICitaviPropertyDescriptor.SetValue(object item, object value)
		{
			SetValue((TaskItem)item, value);
		}

		bool ICitaviPropertyDescriptorInternal.SetModifiedOnReset
		{
			// Only fields that can be set cause ModifiedOn to be updated on reset.
			get { return CanSetValue; }
		}

		ITableFieldDescriptor ICitaviPropertyDescriptorInternal.CorrespondingTableFieldDescriptor
		{
			get { return CorrespondingTableFieldDescriptor; }
		}

		#endregion

		#region ISerializable implementation

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// A helper type is written in place of this class, so deserializing does not create a
			// new instance of this descriptor.
			info.SetType(typeof(TaskItemPropertyDescriptorSerializationHelper));
			info.AddValue("_componentType", ComponentType.Name);
			info.AddValue("_propertyId", PropertyId);
		}
		#endregion

		#region Static properties

		/// <summary>
		/// The task item's CreatedBy.
		/// </summary>
		public static readonly TaskItemPropertyDescriptor CreatedBy = new TaskItemPropertyDescriptor(TaskItemPropertyId.CreatedBy);
		/// <summary>
		/// The task item's CreatedOn.
		/// </summary>
		public static readonly TaskItemPropertyDescriptor CreatedOn = new TaskItemPropertyDescriptor(TaskItemPropertyId.CreatedOn);
		/// <summary>
		/// The task item's EntityLinks.
		/// </summary>
		public static readonly TaskItemPropertyDescriptor EntityLinks = new TaskItemPropertyDescriptor(TaskItemPropertyId.EntityLinks);
		/// <summary>
		/// The task item's FullName.
		/// </summary>
		public static readonly TaskItemPropertyDescriptor FullName = new TaskItemPropertyDescriptor(TaskItemPropertyId.FullName);
		/// <summary>
		/// The task item's Id.
		/// </summary>
		public static readonly TaskItemPropertyDescriptor Id = new TaskItemPropertyDescriptor(TaskItemPropertyId.Id);
		/// <summary>
		/// The task item's IsBound.
		/// </summary>
		public static readonly TaskItemPropertyDescriptor IsBound = new TaskItemPropertyDescriptor(TaskItemPropertyId.IsBound);
		/// <summary>
		/// The task item's ModifiedBy.
		/// </summary>
		public static readonly TaskItemPropertyDescriptor ModifiedBy = new TaskItemPropertyDescriptor(TaskItemPropertyId.ModifiedBy);
		/// <summary>
		/// The task item's ModifiedOn.
		/// </summary>
		public static readonly TaskItemPropertyDescriptor ModifiedOn = new TaskItemPropertyDescriptor(TaskItemPropertyId.ModifiedOn);
		/// <summary>
		/// The task item's Project.
		/// </summary>
		public static readonly TaskItemPropertyDescriptor Project = new TaskItemPropertyDescriptor(TaskItemPropertyId.Project);

		/// <summary>
		/// The task item's AssignedOn.
		/// </summary>
		public static readonly TaskItemPropertyDescriptor AssignedOn = new TaskItemPropertyDescriptor(TaskItemPropertyId.AssignedOn);
		/// <summary>
		/// The task item's AssignedTo.
		/// </summary>
		public static readonly TaskItemPropertyDescriptor AssignedTo = new TaskItemPropertyDescriptor(TaskItemPropertyId.AssignedTo);
		/// <summary>
		/// The task item's DueDate.
		/// </summary>
		public static readonly TaskItemPropertyDescriptor DueDate = new TaskItemPropertyDescriptor(TaskItemPropertyId.DueDate);
		/// <summary>
		/// The task item's Importance.
		/// </summary>
		public static readonly TaskItemPropertyDescriptor Importance = new TaskItemPropertyDescriptor(TaskItemPropertyId.Importance);
		/// <summary>
		/// The task item's Name.
		/// </summary>
		public static readonly TaskItemPropertyDescriptor Name = new TaskItemPropertyDescriptor(TaskItemPropertyId.Name);
		/// <summary>
		/// The task item's Notes.
		/// </summary>
		public static readonly TaskItemPropertyDescriptor Notes = new TaskItemPropertyDescriptor(TaskItemPropertyId.Notes);
		/// <summary>
		/// The task item's Reference.
		/// </summary>
		public static readonly TaskItemPropertyDescriptor Reference = new TaskItemPropertyDescriptor(TaskItemPropertyId.Reference);
		/// <summary>
		/// The task item's State.
		/// </summary>
		public static readonly TaskItemPropertyDescriptor State = new TaskItemPropertyDescriptor(TaskItemPropertyId.State);
		#endregion

		private TaskItemPropertyDescriptor(TaskItemPropertyId propertyId)
		{
			// The constructor is private, so only the static instances exist and the property id
			// identifies each one.
			PropertyId = propertyId;
		}
	}
}
