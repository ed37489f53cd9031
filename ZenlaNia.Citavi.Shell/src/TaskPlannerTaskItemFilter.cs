/*
 * Holds the task planner's criteria, tests a task item against them, compares filters by criteria
 * alone, and fills a filter from XML. Create builds the quick-filter presets, and the
 * Is…QuickFilter members recognize a preset by building it afresh and comparing with Equals, so
 * Equals decides which preset a filter counts as. Clone gives a copy whose criterion lists are
 * separate from the source's. LoadXml appends to the lists, so calling it on a filter that already
 * has criteria adds to them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// The criteria of the task planner. A task matches when it meets every criterion that is set;
	/// an empty criterion list does not restrict. Saved filters carry a name; two filters are equal
	/// when their criteria are equal, whatever their names.
	/// </summary>
	public class TaskPlannerTaskItemFilter : IEquatable<TaskPlannerTaskItemFilter>
	{
		#region Properties

		public string Name { get; set; } = string.Empty;

		public bool HideDoneTasks { get; set; }

		/// <summary>Contact keys of the assignees.</summary>
		public List<string> AssignedToCriteria { get; private set; } = new List<string>();

		/// <summary>Contact keys of the creators.</summary>
		public List<string> CreatedByCriteria { get; private set; } = new List<string>();

		/// <summary>Contact keys of the last editors.</summary>
		public List<string> ModifiedByCriteria { get; private set; } = new List<string>();

		public List<TaskImportance> ImportanceCriteria { get; private set; } = new List<TaskImportance>();

		public List<TaskState> StateCriteria { get; private set; } = new List<TaskState>();

		/// <summary>Full names of the libraries of the references' inbox locations; null stands for a reference without inbox location.</summary>
		public List<string> LibraryNameCriteria { get; private set; } = new List<string>();

		/// <summary>Uniform names of the reference tasks that are shown.</summary>
		public List<string> ReferenceTaskNameCriteria { get; private set; } = new List<string>();

		/// <summary>
		/// These read Count directly; the lists start non-null and are only replaced by new lists
		/// in Clone, so they are never null.
		/// </summary>
		public bool HasReferenceTaskNameCriteria => ReferenceTaskNameCriteria.Count > 0;
		public bool HasAssignedToCriteria => AssignedToCriteria.Count > 0;
		public bool HasCreatedByCriteria => CreatedByCriteria.Count > 0;
		public bool HasModifiedByCriteria => ModifiedByCriteria.Count > 0;
		public bool HasImportanceCriteria => ImportanceCriteria.Count > 0;
		public bool HasStateCriteria => StateCriteria.Count > 0;
		public bool HasLibraryNameCriteria => LibraryNameCriteria.Count > 0;

		/// <summary>Tasks assigned on or after this day.</summary>
		public DateTime? AssignedOnLimit { get; set; }

		/// <summary>Tasks created on or after this day.</summary>
		public DateTime? CreatedOnLimit { get; set; }

		/// <summary>Tasks modified on or after this day.</summary>
		public DateTime? ModifiedOnLimit { get; set; }

		/// <summary>Tasks due on or before this day.</summary>
		public DateTime? DueDateLimit { get; set; }

		/// <summary>Tasks due within the next days (<see cref="TaskItem.IsDue"/>).</summary>
		public bool DueDateCurrent { get; set; }

		/// <summary>
		/// Keeps only tasks with no due date; combined with DueDateLimit nothing passes, since that
		/// limit rejects tasks without a due date.
		/// </summary>
		public bool DueDateMissing { get; set; }

		/// <summary>
		/// Keeps only tasks whose IsOverdue returns true.
		/// </summary>
		public bool DueDateOverdue { get; set; }

		/// <summary>True hides the tasks without a reference.</summary>
		public bool? RemoveAllProjectTasks { get; set; }

		/// <summary>True hides the tasks of references.</summary>
		public bool RemoveAllReferenceTasks { get; set; }

		/// <summary>
		/// Name is ignored and RemoveAllProjectTasks false counts as null, so a named filter with
		/// only that flag set to false is still empty.
		/// </summary>
		public bool IsEmpty => Equals(new TaskPlannerTaskItemFilter());

		public bool IsCurrentTaskItemsQuickFilter => Equals(Create(TaskPlannerQuickFilter.CurrentTaskItems, null));

		public bool IsImportantTaskItemsQuickFilter => Equals(Create(TaskPlannerQuickFilter.ImportantTaskItems, null));

		public bool IsProjectTasksQuickFilter => Equals(Create(TaskPlannerQuickFilter.ProjectTasks, null));

		#endregion

		#region Methods

		/// <summary>
		/// Without a project this is false; with a project that has no current user key, Create
		/// returns an empty filter, so an empty filter then counts as My Tasks.
		/// </summary>
		public bool IsMyTaskItemsQuickFilter(Project project)
		{
			return project != null && Equals(Create(TaskPlannerQuickFilter.MyTasks, project));
		}

		/// <summary>
		/// Each preset sets one criterion; an unhandled enum value yields an empty filter. Project
		/// is read only for MyTasks and may be null otherwise.
		/// </summary>
		public static TaskPlannerTaskItemFilter Create(TaskPlannerQuickFilter quickFilter, Project project)
		{
			var filter = new TaskPlannerTaskItemFilter();
			switch (quickFilter)
			{
				case TaskPlannerQuickFilter.CurrentTaskItems:
					filter.DueDateCurrent = true;
					break;

				case TaskPlannerQuickFilter.ImportantTaskItems:
					filter.ImportanceCriteria.Add(TaskImportance.High);
					break;

				case TaskPlannerQuickFilter.MyTasks:
					if (!string.IsNullOrEmpty(project?.CurrentUserContactKey)) filter.AssignedToCriteria.Add(project.CurrentUserContactKey);
					break;

				case TaskPlannerQuickFilter.ProjectTasks:
					filter.RemoveAllReferenceTasks = true;
					break;
			}
			return filter;
		}

		public TaskPlannerTaskItemFilter Clone()
		{
			var clone = (TaskPlannerTaskItemFilter)MemberwiseClone();
			// MemberwiseClone shares the lists; the clone gets its own.
			clone.AssignedToCriteria = new List<string>(AssignedToCriteria);
			clone.CreatedByCriteria = new List<string>(CreatedByCriteria);
			clone.ModifiedByCriteria = new List<string>(ModifiedByCriteria);
			clone.ImportanceCriteria = new List<TaskImportance>(ImportanceCriteria);
			clone.StateCriteria = new List<TaskState>(StateCriteria);
			clone.LibraryNameCriteria = new List<string>(LibraryNameCriteria);
			clone.ReferenceTaskNameCriteria = new List<string>(ReferenceTaskNameCriteria);
			return clone;
		}

		/// <summary>
		/// Each check returns false on the first criterion the task fails, so a task passes only
		/// when it meets every set criterion; the order of checks does not change the result.
		/// </summary>
		public bool Matches(TaskItem taskItem)
		{
			if (taskItem == null) return false;
			if (HideDoneTasks && taskItem.State == TaskState.Done) return false;

			var reference = taskItem.Reference;
			// Only true hides project tasks; null and false behave alike here and in Equals.
			if (reference == null && RemoveAllProjectTasks == true) return false;
			if (reference != null)
			{
				if (RemoveAllReferenceTasks) return false;
				// Name criteria apply only to reference tasks; project tasks pass this check. Task
				// names are mapped to their uniform name and compared ignoring case.
				if (HasReferenceTaskNameCriteria && !ReferenceTaskNameCriteria.Contains(TaskItem.GetUniformTaskNameFromNameLocalized(taskItem.Name), StringComparer.OrdinalIgnoreCase)) return false;
			}

			if (StateCriteria.Count > 0 && !StateCriteria.Contains(taskItem.State)) return false;
			if (ImportanceCriteria.Count > 0 && !ImportanceCriteria.Contains(taskItem.Importance)) return false;
			if (AssignedToCriteria.Count > 0 && !AssignedToCriteria.Contains(taskItem.AssignedTo, StringComparer.OrdinalIgnoreCase)) return false;
			if (CreatedByCriteria.Count > 0 && !CreatedByCriteria.Contains(taskItem.CreatedBy, StringComparer.OrdinalIgnoreCase)) return false;
			if (ModifiedByCriteria.Count > 0 && !ModifiedByCriteria.Contains(taskItem.ModifiedBy, StringComparer.OrdinalIgnoreCase)) return false;

			// Project tasks fail any library criterion. A reference without inbox locations is
			// treated as having one null library name, so it passes only when the criteria contain
			// null; an inbox location without a library also yields null. Example: inbox libraries
			// "A" and "B" pass when the criteria hold either name; names compare case-sensitively.
			if (LibraryNameCriteria.Count > 0)
			{
				if (reference == null) return false;
				var inboxLibraries = reference.Locations.Where(location => location.LocationType == LocationType.Inbox).Select(location => location.Library?.FullName).ToList();
				if (inboxLibraries.Count == 0) inboxLibraries.Add(null);
				if (!inboxLibraries.Any(name => LibraryNameCriteria.Contains(name))) return false;
			}

			// Only calendar days are compared: with a limit on the 5th, a task from the 5th at
			// 23:59 passes and one from the 4th fails.
			if (AssignedOnLimit.HasValue && taskItem.AssignedOn.Date < AssignedOnLimit.Value.Date) return false;
			if (CreatedOnLimit.HasValue && taskItem.CreatedOn.Date < CreatedOnLimit.Value.Date) return false;
			if (ModifiedOnLimit.HasValue && taskItem.ModifiedOn.Date < ModifiedOnLimit.Value.Date) return false;

			if (DueDateMissing && taskItem.DueDate.HasValue) return false;
			if (DueDateOverdue && !taskItem.IsOverdue()) return false;
			if (DueDateCurrent && !taskItem.IsDue()) return false;
			// A task due on the limit day passes; one due the next day fails.
			if (DueDateLimit.HasValue && (!taskItem.DueDate.HasValue || taskItem.DueDate.Value.Date > DueDateLimit.Value.Date)) return false;

			return true;
		}

		#region Equality

		/// <summary>
		/// Order is ignored, and default equality is used, so strings differing only in case differ
		/// here although Matches treats them alike. Multiplicity is not fully checked: [A, A, B]
		/// and [A, B, B] have equal counts and empty differences, so they count as equal.
		/// </summary>
		static bool SameSet<T>(List<T> a, List<T> b)
		{
			return a.Count == b.Count && !a.Except(b).Any() && !b.Except(a).Any();
		}

		/// <summary>
		/// Name is excluded, matching the class's notion of equality.
		/// </summary>
		public bool Equals(TaskPlannerTaskItemFilter other)
		{
			if (other is null) return false;
			if (ReferenceEquals(this, other)) return true;

			return HideDoneTasks == other.HideDoneTasks &&
				AssignedOnLimit == other.AssignedOnLimit &&
				CreatedOnLimit == other.CreatedOnLimit &&
				ModifiedOnLimit == other.ModifiedOnLimit &&
				DueDateLimit == other.DueDateLimit &&
				DueDateCurrent == other.DueDateCurrent &&
				DueDateMissing == other.DueDateMissing &&
				DueDateOverdue == other.DueDateOverdue &&
				(RemoveAllProjectTasks == true) == (other.RemoveAllProjectTasks == true) &&
				RemoveAllReferenceTasks == other.RemoveAllReferenceTasks &&
				SameSet(AssignedToCriteria, other.AssignedToCriteria) &&
				SameSet(CreatedByCriteria, other.CreatedByCriteria) &&
				SameSet(ModifiedByCriteria, other.ModifiedByCriteria) &&
				SameSet(ImportanceCriteria, other.ImportanceCriteria) &&
				SameSet(StateCriteria, other.StateCriteria) &&
				SameSet(LibraryNameCriteria, other.LibraryNameCriteria) &&
				SameSet(ReferenceTaskNameCriteria, other.ReferenceTaskNameCriteria);
		}

		public override bool Equals(object obj) => Equals(obj as TaskPlannerTaskItemFilter);

		public override int GetHashCode()
		{
			// Only the order-free parts, so equal filters hash alike.
			return (DueDateCurrent, DueDateMissing, DueDateOverdue, DueDateLimit, RemoveAllReferenceTasks, StateCriteria.Count, ImportanceCriteria.Count, AssignedToCriteria.Count).GetHashCode();
		}

		#endregion

		#region Xml

		/// <summary>
		/// Reads one filter element: its name, flags and dates as attributes, each criterion as
		/// repeated child elements.
		/// </summary>
		internal void LoadXml(XmlReader r)
		{
			// Moves forward to the next element of that name; if none is found, the filter is left
			// unchanged.
			if (!r.ReadToFollowing("TaskPlannerTaskItemFilter")) return;

			Name = r.GetAttribute("Name") ?? string.Empty;
			HideDoneTasks = ReadBool(r, "HideDoneTasks");
			DueDateCurrent = ReadBool(r, "DueDateCurrent");
			DueDateMissing = ReadBool(r, "DueDateMissing");
			DueDateOverdue = ReadBool(r, "DueDateOverdue");
			RemoveAllReferenceTasks = ReadBool(r, "RemoveAllReferenceTasks");
			// When the attribute is absent the property keeps its current value, which is null on
			// a fresh filter.
			if (r.GetAttribute("RemoveAllProjectTasks") != null) RemoveAllProjectTasks = ReadBool(r, "RemoveAllProjectTasks");
			AssignedOnLimit = ReadDate(r, "AssignedOnLimit");
			CreatedOnLimit = ReadDate(r, "CreatedOnLimit");
			ModifiedOnLimit = ReadDate(r, "ModifiedOnLimit");
			DueDateLimit = ReadDate(r, "DueDateLimit");

			// A self-closing element has no criteria, so the child loop is skipped.
			if (r.IsEmptyElement) return;
			while (r.ReadToElement())
			{
				if (r.NodeType != XmlNodeType.Element) continue;
				// Null="true" marks a null entry, such as the library entry for references without
				// inbox location; its content is then not read.
				var isNull = r.GetAttribute("Null") == "true";
				// Captured before reading the content, because ReadElementContentAsString moves
				// the reader past the element.
				var localName = r.LocalName;
				var value = isNull ? null : r.ReadElementContentAsString();
				switch (localName)
				{
					case "AssignedTo": AssignedToCriteria.Add(value); break;
					case "CreatedBy": CreatedByCriteria.Add(value); break;
					case "ModifiedBy": ModifiedByCriteria.Add(value); break;
					case "LibraryName": LibraryNameCriteria.Add(value); break;
					case "ReferenceTaskName": ReferenceTaskNameCriteria.Add(value); break;
					// Values that do not parse, including null, are dropped; Enum.TryParse also
					// accepts numeric strings.
					case "Importance": if (Enum.TryParse(value, out TaskImportance importance)) ImportanceCriteria.Add(importance); break;
					case "State": if (Enum.TryParse(value, out TaskState state)) StateCriteria.Add(state); break;
				}
			}
		}

		/// <summary>
		/// An absent attribute gives false; XmlConvert.ToBoolean accepts "true", "false", "1" and
		/// "0" and throws FormatException for anything else.
		/// </summary>
		static bool ReadBool(XmlReader r, string name)
		{
			var value = r.GetAttribute(name);
			return value != null && XmlConvert.ToBoolean(value);
		}

		/// <summary>
		/// Absent or empty gives null; RoundtripKind keeps the kind the string states, so a
		/// trailing Z yields a UTC value and no offset yields Unspecified.
		/// </summary>
		static DateTime? ReadDate(XmlReader r, string name)
		{
			var value = r.GetAttribute(name);
			return string.IsNullOrEmpty(value) ? (DateTime?)null : XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.RoundtripKind);
		}

		#endregion

		#endregion
	}
}
