/*
 * Holds the knowledge items of one Category as a read-only list that raises item-change
 * notifications and forwards non-reset changes to that category. While the category is bound, it
 * records persistence changes. In projects other than DesktopCloud, sorting, inserting, moving and
 * removing mark the category's KnowledgeItems property as modified. In DesktopCloud projects,
 * moving or removing an item records the link's index at that moment.
 */
using Breeze.ContextProvider;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Collections;
using System;

namespace ZenlaNia.Citavi
{
	[Serializable]
	public sealed class CategoryKnowledgeItemCollection : CitaviEntityCollection<KnowledgeItem>
	{
		protected override void OnCollectionChanged(CollectionChangedEventArgs<KnowledgeItem> e)
		{
			base.OnCollectionChanged(e);
			// Reset changes are raised but not passed on to the parent category.
			if (e.ChangeType != CollectionChangeType.Reset)
				Parent.KnowledgeItems_CollectionChanged(this, e);
		}

		internal CategoryKnowledgeItemCollection(Category parent) 
			: base(isReadOnly: true, allowDuplicates: false, notifyItemChanges: true, allowMove: true, project: parent.Project)
		{
			Parent = parent;
		}

		public Category Parent { get; }
		public override Project Project => Parent.Project;

		protected override void OnAfterSorted()
		{
			if (Parent.IsBound)
			{
				if (Project?.PersistenceManager is not null && Project.ProjectType != ProjectType.DesktopCloud)
				{
					Project.PersistenceManager.TrackModified(Parent, CategoryPropertyId.KnowledgeItems);
				}
			}

			base.OnAfterSorted();
		}

		protected override void OnBeforeMoveRemove(KnowledgeItem item)
		{
			if (Parent.IsBound)
			{
				if (Project.ProjectType == ProjectType.DesktopCloud)
				{
					// Nothing is recorded during multi-user sync or for items still in the Added
					// state. The link record is keyed by category and item ids, and its original
					// index is taken before the item leaves the list.
					if (!Project.PersistenceManager.IsMultiUserSync && Project.PersistenceManager.GetEntityState(item) != EntityState.Added)
					{
						var deletionInfo = new KnowledgeItemCategory { CategoryId = Parent.Id, KnowledgeItemId = item.Id };
						Project.PersistenceManager.TrackModified(deletionInfo, KnowledgeItemCategoryTableFieldId.KnowledgeItemIndex, Persistence.SetOriginalValueOption.SetValueIfNotExistsOrNull, this.IndexOf(item));
					}
				}
			}

			base.OnBeforeMoveRemove(item);
		}

		protected override void TrackSpecialProperty(KnowledgeItem item)
		{
			if (Parent.IsBound)
			{
				// The base hooks call this on insert, move, reset and remove, so item can be null
				// here after a reset.
				if (Project?.PersistenceManager is not null && Project.ProjectType != ProjectType.DesktopCloud)
				{
					Project.PersistenceManager.TrackModified(Parent, CategoryPropertyId.KnowledgeItems);
				}
			}

			base.TrackSpecialProperty(item);
		}
	}
}
