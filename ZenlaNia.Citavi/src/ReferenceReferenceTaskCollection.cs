using System;
using System.Collections.Generic;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// A collection of <see cref="TaskItem"/> objects that belongs to a certain <see cref="Reference"/>.
	/// </summary>
	/// <remarks>
	/// This collection allows a more efficient processing of sub-entities of type <see cref="TaskItem"/> in certain situations, e.g. when importing references with <see cref="ReferenceReferenceTaskCollection"/>s.
	/// To modify the content of an existing <see cref="ReferenceReferenceTaskCollection"/> without unbinding the whole <see cref="Reference"/>, you can call the method "Add" on <see cref="ReferenceReferenceTaskCollection"/> with prepared <see cref="TaskItem"/> instances.
	/// <para></para>
	/// <code>
	/// var (reference, taskItem1, taskItem2) = [...];
	/// 
	/// reference.Tasks.Add(taskItem1);
	/// reference.Tasks.Add(taskItem2);
	/// </code>
	/// <para>
	/// Please do not use <see cref="AddRange(IEnumerable{TaskItem})" />, <see cref="Add(TaskItem)" /> or <see cref="Insert(int, TaskItem)" /> on <see cref="ReferenceReferenceTaskCollection" />, when the parent <see cref="Reference" /> is bound (<see cref="CitaviEntity.IsBound" />), since these methods will initialize or clone each sub-entity being added to a <see cref="ReferenceReferenceTaskCollection" />.
	/// </para>
	/// </remarks>
	[Serializable]
	public class ReferenceReferenceTaskCollection : ReferenceSubEntityCollection<TaskItem>
	{
		#region Methods
		/// <summary>
		/// Adds triggered by created/modified stamps or notes do not reach the reference; every
		/// other change does.
		/// </summary>
		protected override void OnCollectionChanged(CollectionChangedEventArgs<TaskItem> e)
		{
			var triggerPropertyRelevant = true;

			if (e.ChangeType == CollectionChangeType.Added)
			{
				// A trigger of another descriptor type, or none, leaves the change relevant.
				var triggerProperty = e.FirstRecordTriggerProperty as TaskItemPropertyDescriptor;
				if (triggerProperty != null)
				{
					switch (triggerProperty.PropertyId)
					{
						case TaskItemPropertyId.CreatedBy:
						case TaskItemPropertyId.CreatedOn:
						case TaskItemPropertyId.ModifiedBy:
						case TaskItemPropertyId.ModifiedOn:
						case TaskItemPropertyId.Notes:
							triggerPropertyRelevant = false;
							break;
					}
				}
			}

			base.OnCollectionChanged(e);

			if (triggerPropertyRelevant)
				this.Parent.Tasks_CollectionChanged(this, e);
		}
		#endregion

		#region Constructors
		internal ReferenceReferenceTaskCollection(Reference parent) : base(parent, true)
		{
		}
		#endregion

		#region New methods
		/// <summary>
		/// Creates the task for this reference and adds it through the normal insert path.
		/// </summary>
		public TaskItem Add(string name)
		{
			return Add(new TaskItem(this.Parent, name));
		}

		public TaskItem Add(KnownTaskName name)
		{
			return Add(new TaskItem(this.Parent, name));
		}
		#endregion

		#region Overrides

		protected override void OnAfterInitializeBulk()
		{
			base.OnAfterInitializeBulk();

			// Bulk initialisation skips insert hooks, so missing back-links to the reference are
			// filled in here.
			foreach (var item in this)
			{
				if (item._reference == null)
					item._reference = this.Parent;
			}
		}

		/// <summary>
		/// Tasks of a bound reference are mirrored in the project-wide task list; removal below
		/// undoes this.
		/// </summary>
		protected override void OnAfterInsertBeforeChangeNotification(int index, TaskItem item)
		{
			if (this.Parent.IsBound)
			{
				this.Project.AllTaskItems.AddItem(item);
			}
			base.OnAfterInsertBeforeChangeNotification(index, item);
		}

		protected override void OnAfterRemove(TaskItem item)
		{
			if (this.Parent.IsBound)
			{
				this.Project.AllTaskItems.RemoveItemInternal(item);
			}
			base.OnAfterRemove(item);
		}
		#endregion
	}
}
