/*
 * Wraps a notification collection of task items as a grid-bound collection of task planner display
 * items, and never asks to ignore a source change.
 */
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	internal class TaskPlannerDisplayCollection : BindingCollectionWrapper<TaskItem, TaskPlannerDisplayItem>
	{
		public TaskPlannerDisplayCollection(UltraGrid ultraGrid, NotificationCollection<TaskItem> collection) : base(ultraGrid, collection)
		{
		}

		protected override bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<TaskItem> e) => false;
	}
}
