/*
 * Holds the categories of one knowledge item. Added categories are matched by path, first against
 * the project and then against this collection, so only new ones are inserted. Foreign or unbound
 * categories are merged into the project during that first step. Insert and remove hooks keep
 * three things in step: the category's KnowledgeItems back-list, the project's list of items
 * without categories, and change tracking.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Persistence;
using System.Collections;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Represents a specialized collection of categories that belong to a quotation.
	/// </summary>
	[Serializable]
	public class KnowledgeItemCategoryCollection : CitaviEntityCollection<Category>
	{
		#region Methods
		/// <summary>
		/// Set and ProjectedEntityChange events return before the base call, so neither this
		/// collection's listeners nor the parent item hear about them; every other change goes to
		/// the base first and then to the parent.
		/// </summary>
		protected override void OnCollectionChanged(CollectionChangedEventArgs<Category> e)
		{
			var type = e.ChangeType;

			if (type == CollectionChangeType.Set || type == CollectionChangeType.ProjectedEntityChange)
			{
				return;
			}

			base.OnCollectionChanged(e);

			this.Parent.Categories_CollectionChanged(this, e);
		}
		#endregion

		#region Constructors

		internal KnowledgeItemCategoryCollection(KnowledgeItem parent)
			: base(false, false, false, false, parent.Project)
		{
			Parent = parent;
		}

		public KnowledgeItem Parent { get; private set; }
		public override Project Project => Parent.Project;

		#endregion

		#region Overrides

		/// <summary>
		/// Returns the matched instance, which can be an existing or project-owned category rather
		/// than the argument, so callers should use the return value; a path already present is not
		/// inserted a second time.
		/// </summary>
		internal override Category InsertWithChecks(int index, Category item)
		{
			item = MatchToParent(item, out var existsAlready);
			if (existsAlready == false)
			{
				this.InsertItem(index, item);
			}

			return item;
		}

		/// <summary>
		/// Only matches not already present are inserted, as one range at index; the returned
		/// sequence holds one match per input, in input order, including those that were already
		/// present.
		/// </summary>
		internal override IEnumerable<Category> InsertWithChecks(int index, IEnumerable<Category> collection)
		{
			var newItems = new List<Category>();
			collection = MatchToParent(collection, ref newItems);

			// Insert new Categories into Categories List
			this.InsertItemRange(index, newItems, false);

			return collection;
		}

		/// <summary>
		/// Throws on null. For a bound parent, a category that is unbound or belongs to another
		/// project is merged by adding its root to the project. It is then swapped for the
		/// project's category at the same path. If this collection already holds that path,
		/// existsAlready becomes true and the held instance is returned.
		/// </summary>
		internal virtual Category MatchToParent(Category item, out bool existsAlready)
		{
			existsAlready = false;

			if (item == null)
			{
				throw new ArgumentNullException();
			}

			#region Mandatory: Merge categories to project to avoid duplicate categories of the same name
			if (Parent.IsBound)
			{
				if (item.Project != Project || item.IsBound == false)
				{
					((CitaviEntityCollection<Category>)Project.Categories).Add(item.RootCategory);
					item = this.Project.AllCategories.FindPath(item.GetPath());
				}
			}
			#endregion

			var match = this.FindPath(item.GetPath());

			if (match != null)
			{
				existsAlready = true;
				item = match;
			}

			return item;
		}

		/// <summary>
		/// An empty input is returned as is. Project category notifications stay suspended while
		/// matching and are resumed in finally, even when matching throws. Inputs are only compared
		/// with this collection, not with each other, so two inputs with the same path both land in
		/// newItems.
		/// </summary>
		internal virtual IEnumerable<Category> MatchToParent(IEnumerable<Category> collection, ref List<Category> newItems)
		{
			if (collection.Any() == false)
			{
				return collection;
			}

			var items = new List<Category>(collection.Count());

			try
			{
				Project.Categories.SuspendNotification();

				foreach (var item in collection.ToList())
				{
					var match = MatchToParent(item, out var existsAlready);
					items.Add(match);

					if (existsAlready == false)
					{
						newItems.Add(match);
					}
				}
			}
			finally
			{
				Project.Categories.ResumeNotification(true, false);
			}

			return items;
		}

		protected override void OnAfterInsertAfterChangeNotification(int index, Category item)
		{
			if (Parent.IsBound)
			{
				if (this.Project._knowledgeItemsWithNoCategory != null && this.Project.IsTrackingOfKnowledgeItemsWithNoCategorySuspended == false)
				{
					this.Project._knowledgeItemsWithNoCategory.RemoveItemInternal(Parent);
				}

				if (Project.ProjectType != ProjectType.DesktopCloud || !Project.PersistenceManager.IsMultiUserSync)
				{
					if (!item.KnowledgeItems.Contains(Parent))
					{
						item.KnowledgeItems.AddItem(Parent);
					}
				}
			}
			base.OnAfterInsertAfterChangeNotification(index, item);
		}

		/// <summary>
		/// Runs after the removal, so an empty Parent.Categories means the last category is gone
		/// and the parent is listed as having none.
		/// </summary>
		protected override void OnAfterRemove(Category item)
		{
			if (Parent.IsBound && this.Project._knowledgeItemsWithNoCategory != null && this.Project.IsTrackingOfKnowledgeItemsWithNoCategorySuspended == false)
			{

				if (!Parent.Categories.Any())
				{
					this.Project._knowledgeItemsWithNoCategory.AddItem(Parent);
				}
			}

			if (Project.ProjectType != ProjectType.DesktopCloud || !Project.PersistenceManager.IsMultiUserSync)
			{
				item.KnowledgeItems.RemoveItemInternal(Parent);
			}

			base.OnAfterRemove(item);
		}

		/// <summary>
		/// On DesktopCloud projects outside multi-user sync, the joined ids from before the change
		/// are stored as the original value only on the first edit, so later edits keep the
		/// earliest snapshot.
		/// </summary>
		protected override void OnBeforeInsert(int index, Category item)
		{
			var pm = Project?.PersistenceManager;

			if (pm != null && !pm.IsMultiUserSync
				&& (Project?.ProjectType == ProjectType.DesktopCloud && Parent.IsBound && !ChangeMapUtility.IsEntityTrackedAsModified(pm.LiveMap, Parent, KnowledgeItemPropertyId.Categories.ToString())))
			{
				pm.TrackModified(Parent, KnowledgeItemPropertyId.Categories, SetOriginalValueOption.SetValue, this.GetJoinedIds());
			}

			base.OnBeforeInsert(index, item);
		}

		protected override void OnBeforeRemove(Category item)
		{
			var pm = Project?.PersistenceManager;

			if (pm != null && !pm.IsMultiUserSync
				&& (Project?.ProjectType == ProjectType.DesktopCloud && Parent.IsBound && !ChangeMapUtility.IsEntityTrackedAsModified(pm.LiveMap, Parent, KnowledgeItemPropertyId.Categories.ToString())))
			{
				pm.TrackModified(Parent, KnowledgeItemPropertyId.Categories, SetOriginalValueOption.SetValue, this.GetJoinedIds());
			}

			base.OnBeforeRemove(item);
		}

		protected override void TrackSpecialProperty(Category item)
		{
			if (Parent.IsBound)
			{
				if (Project?.PersistenceManager != null && Project.ProjectType != ProjectType.DesktopCloud)
				{
					Project.PersistenceManager.TrackModified(Parent, KnowledgeItemPropertyId.Categories);
				}
			}
		}
		#endregion

		#region Object Methods
		public override string ToString()
		{
			if (Count == 0)
			{
				return base.ToString();
			}

			var list = this.ToList();
			list.Sort();
			return list.ToString("; ");
		}
		#endregion
	}
}
