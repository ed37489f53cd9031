using ZenlaNia.Collections;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ZenlaNia.Citavi
{
	///<summary>
	///Represents a list of TaskItems within a Citavi.Project.
	///</summary>
	[Serializable]
	public class ProjectTaskCollection : CitaviEntityCollection<TaskItem>
	{
		/// <summary>
		/// Tasks are not keyed, so this collection derives from the plain entity collection.
		/// </summary>
		internal ProjectTaskCollection(Project parent) : base(false, false, true, false, parent) { }
		public TaskItem Add(string name) => base.Add(new TaskItem(Project, name));

		/// <inheritdoc />
		/// <remarks> Copy to AllTaskItems too </remarks>
		internal override TaskItem InsertWithChecks(int index, TaskItem item)
		{
			// The returned item may be a clone or an instance already in the project, so callers
			// must use the return value.
			item = MatchToProject(item, out bool existsAlready);
			// If the item exists already in the project (the item in item.Project is another instance)
			if (!existsAlready)
				base.InsertItem(index, item);
			// Returns the existing project task when the id is already known, not the argument.
			return item;
		}

		/// <inheritdoc />
		internal override IEnumerable<TaskItem> InsertWithChecks(int index, IEnumerable<TaskItem> collection)
		{
			// Only tasks not yet in the project are inserted; the returned list also holds the
			// ones matched to existing tasks.
			var newItems = new List<TaskItem>();
			collection = MatchToProject(collection, ref newItems);
			base.InsertItemRange(index, newItems);
			return collection;
		}

		private TaskItem MatchToProject(TaskItem item, out bool existsAlready)
		{
			//Clone item into new project if project differs from item's project
			if (item.Project != Project)
				item = item.Clone(Project);

			// Matching is by id against all tasks in the project; a clone made above keeps the id
			// checked here.
			existsAlready = Project.AllTaskItems.IdDictionary.TryGetValue(item.Id, out var existingTaskItem);
			//if tasks was already existing in all Citavi Task List we insert this task only to Reference to avoid duplicates
			if (existsAlready)
				return existingTaskItem;
			existsAlready = false;
			return item;
		}

		private IEnumerable<TaskItem> MatchToProject(IEnumerable<TaskItem> collection, ref List<TaskItem> newItems)
		{
			// An empty input is returned as is and nothing is added to newItems.
			if (!collection.Any())
				return collection;

			// Count enumerates the input once more; ToList below is a snapshot, so a lazy input is
			// read again.
			var matchedToProject = new List<TaskItem>(collection.Count()); //count to avoid dynamic resize
			foreach(var item in collection.ToList())
			{
				var matched = MatchToProject(item, out var existsAlready);
				matchedToProject.Add(matched);
				if(!existsAlready)
					newItems.Add(matched);
			}

			return matchedToProject;
		}

		protected override void OnAfterInsertAfterChangeNotification(int index, TaskItem item)
		{
			// The project-wide task list is updated only after change notification, keeping it in
			// step with this collection.
			Project.AllTaskItems.AddItem(item);
			base.OnAfterInsertAfterChangeNotification(index, item);
		}

        protected override void OnAfterRemove(TaskItem item)
        {
			// Removal mirrors insertion, dropping the task from the project-wide list as well.
			Project.AllTaskItems.RemoveItemInternal(item);
			base.OnAfterRemove(item);
		}

		protected override void OnBeforeInsert(int index, TaskItem item)
		{
			// Tracking happens before the insert, and only when a persistence manager exists.
			if(Project.PersistenceManager != null)
				Project.PersistenceManager.TrackAdded(item);
			base.OnBeforeInsert(index, item);
		}

		//This Method used by PersistenceManager
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ReproduceCollectionChange(CollectionChangedEventArgs<TaskItem> e)
		{
			switch (e.ChangeType)
			{
				case CollectionChangeType.Reset:
					// A reset passes no clone function, so items are used as given.
					this.ReproduceCollectionChange(e,
						ReproduceCollectionChangeOption.AdditionsEditsDeletionsMoves,
						null,
						(existingItem, editItem, replaceContentOption) => existingItem.ReplaceContentByEditItem(editItem, out _));
					break;

				case CollectionChangeType.Inserting:
				case CollectionChangeType.Removing:

					// Inserting or removing events without records have nothing to replay.
					if (!e.HasRecords)
						return;

					//Only reproduce records where the Item.Reference is not set, because the changes already took place in the ItemReceptor CitaviReference
					var records = e.Records.Where(record => record.Item.Reference == null);
					if (!records.Any())
						return;
					// The event is rebuilt only when some records were filtered out; otherwise the
					// original is kept.
					if (records.Count() != e.Records.Count())
						e = new CollectionChangedEventArgs<TaskItem>(e.ChangeType, records);

					this.ReproduceCollectionChange(e,
						ReproduceCollectionChangeOption.AdditionsEditsDeletionsMoves,
						items => items.CloneCollection(Project, CitaviEntityCloneOptions.RetainOriginalId));
					break;

			}
		}
	}
}
