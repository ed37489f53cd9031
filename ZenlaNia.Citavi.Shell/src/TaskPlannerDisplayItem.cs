/*
 * Wraps a TaskItem as a row object for grid binding, exposing its fields as flat properties; most
 * of them delegate directly, and a few derive text from the related reference. TaskItem is
 * assigned through the IBindingCollectionWrapperItem SourceItem setter and must be set before any
 * property is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	internal class TaskPlannerDisplayItem : IBindingCollectionWrapperItem<TaskItem>, IDisplayItem<TaskItem>
	{
		public TaskPlannerDisplayItem() { }

		public string AssignedTo
		{
			get
			{
				return TaskItem.GetAssigned().FullName;
			}
		}

		public DateTime AssignedOn
		{
			get { return TaskItem.AssignedOn; }
		}

		public string CreatedBy
		{
			get { return TaskItem.Created.FullName; }
		}

		public DateTime CreatedOn
		{
			get { return TaskItem.CreatedOn; }
		}

		public DateTime? DueDate
		{
			get { return TaskItem.DueDate; }
			set { TaskItem.DueDate = value; }
		}

		public bool HasPdfTaskItemLink
		{
			get
			{
				// True only for reference tasks that are the Source of at least one project entity
				// link whose Indication is exactly "PdfTaskItem" (ordinal, case-sensitive);
				// project-level tasks, whose Reference is null, always give false.
				return TaskItem.Reference != null && TaskItem.Project.EntityLinks.Where(item => item.Source == TaskItem && item.Indication.Equals("PdfTaskItem", StringComparison.Ordinal)).Any();
			}
		}

		/// <summary>
		/// Read-only here; TaskImportanceUIElement changes importance on the TaskItem itself.
		/// </summary>
		public TaskImportance Importance
		{
			get { return TaskItem.Importance; }
		}

		public string LibraryLocations
		{
			get
			{
				// Example: own library locations "A; B" with parent "C" gives "A; B [C]"; no own
				// locations with parent "C" gives "[C]"; an empty parent result gives the own
				// result alone.
				if(TaskItem.Reference == null)
					return string.Empty;
				var result = TaskItem.Reference.Locations.GetLocationsOfType(LocationType.Library).ToString("; ");
				if(TaskItem.Reference.ParentReference == null)
					return result;

				var resultParent = TaskItem.Reference.ParentReference.Locations.GetLocationsOfType(LocationType.Library).ToString("; ");
				if(string.IsNullOrEmpty(resultParent))
					return result;
				if(string.IsNullOrEmpty(result))
					return string.Format("[{0}]", resultParent);
				return result + " [" + resultParent + "]";
			}
		}

		public string ModifiedBy
		{
			get { return TaskItem.Modified.FullName; }
		}

		public DateTime ModifiedOn
		{
			get { return TaskItem.ModifiedOn; }
		}

		public string Name
		{
			get { return TaskItem.Name; }
		}

		public string Notes
		{
			get { return TaskItem.Notes; }
			set { TaskItem.Notes = value; }
		}

		public string ShortTitle
		{
			get { return TaskItem.Reference == null ? string.Empty : TaskItem.Reference.ToString(); }
		}

		public int State
		{
			// Exposed as int for binding; the setter casts any int back to TaskState.
			get { return (int)TaskItem.State; }
			set { TaskItem.State = (TaskState)value; }
		}
		internal TaskItem TaskItem { get; private set; }
		/// <summary>
		/// This setter is the only way code outside the class can assign TaskItem; the IDisplayItem
		/// view is read-only.
		/// </summary>
		TaskItem IBindingCollectionWrapperItem<TaskItem>.SourceItem
		{
			get { return TaskItem; }
			set { TaskItem = value; }
		}
		TaskItem IDisplayItem<TaskItem>.SourceItem
		{
			get { return TaskItem; }
		}
	}
}
