/*
 * Brings the project's category tree into line with a synced category tree and dispatches the
 * deletion of synced entities by type. The SortCategories overloads order trees by Index so that
 * UpdateHierarchy can insert and reposition categories at their synced positions.
 * UpdateCategoryHierarchy picks one of three paths. If the local hierarchy is dirty, it only
 * records Added and Deleted entries in the persistence manager's ChangeMap. Otherwise it rebuilds
 * the tree from the sync data and drops categories absent from it, or it clears everything when
 * the sync has no categories. The ChangeMap is the shared state: UpdateHierarchy revives
 * categories tracked there as Deleted instead of creating duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Breeze.ContextProvider;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Logging;

namespace ZenlaNia.Citavi.Persistence
{
	internal abstract partial class DesktopMultiUserManager : MultiUserManager
	{
		protected bool _hasLibraryPriorityChange;

		protected List<Reference> _newReferences;
		protected List<Location> _newLocations;
		protected List<EntityLink> _newEntityLinks;

		protected List<List<PropertyValuePair<Category>>> _categoryKnowledgeItemsPropertyValuesMap;
		protected List<List<PropertyValuePair<Keyword>>> _keywordKnowledgeItemsPropertyValuesMap;

		private List<(Guid referenceId, Guid parentReferenceId)> _parentReferenceTuples;

		public abstract Task ExecuteAsync(CancellationToken cancellationToken);

		/// <summary>
		/// Sorts in place by ascending Index at every level, so each sibling list is ordered before
		/// its children are visited.
		/// </summary>
		protected static void SortCategories(List<SyncCategory> syncCategories)
		{
			syncCategories.Sort((x, y) => x.Index.CompareTo(y.Index));

			syncCategories.ForEach(syncCategory =>
			{
				if (syncCategory.HasCategories)
				{
					SortCategories(syncCategory.Categories);
				}
			});
		}

		/// <summary>
		/// Returns early on a null root, null list or empty list, so callers need no checks.
		/// </summary>
		protected static void SortCategories(ICategoryHierarchyParent root)
		{
			if (root is null || root.Categories is null || !root.Categories.Any())
			{
				return;
			}

			root.Categories.Sort((x, y) => x.Index.CompareTo(y.Index));

			root.Categories.ForEach(category =>
			{
				if (category.HasChildren)
				{
					SortCategories(category.Categories);
				}
			});
		}

		/// <summary>
		/// Sorts only this one level; children are not visited.
		/// </summary>
		protected static void SortCategories(CategoryCategoryCollection categories)
		{
			if (categories is null || !categories.Any())
			{
				return;
			}

			categories.Sort((x, y) => x.Index.CompareTo(y.Index));
		}

		/// <summary>
		/// The three branches are exclusive: a dirty local hierarchy wins over incoming data, and
		/// an empty sync list means every local category goes.
		/// </summary>
		protected virtual void UpdateCategoryHierarchy(List<SyncCategory> allSyncCategories, List<SyncCategory> root)
		{
			if (Project.IsCategoryHierarchyDirty)
			{
				// Left join that keeps project categories with no sync counterpart, skipping those
				// already tracked as Added so their entries are not replaced.
				var untrackedCategories =
					from category in Project.AllCategories
					join syncCategory in allSyncCategories on category.Id equals syncCategory.Id into j
					from syncCategory in j.DefaultIfEmpty()
					where syncCategory is null && (!(Project.PersistenceManager.GetEntityState(category) is EntityState state) || !state.HasFlag(EntityState.Added))
					select category;

				foreach (Category category in untrackedCategories)
				{
					EntityChange entityChange = new EntityChange(EntityState.Added);
					Project.PersistenceManager.ChangeMap[category] = entityChange;
				}

				// A sync category with no local match gets a Category built only from its Id, used
				// as the key of a Deleted entry.
				foreach (SyncCategory syncCategory in allSyncCategories.Where(syncCategory => syncCategory.ExistingCategory is null))
				{
					Category category = new Category(Project, syncCategory.Id, false);

					EntityChange entityChange = new EntityChange(EntityState.Deleted);
					Project.PersistenceManager.ChangeMap[category] = entityChange;
				}
			}
			else if (allSyncCategories.Any())
			{
				// Sorting first matters: UpdateHierarchy inserts at each Index in turn, so with
				// indices 0, 1, 2 each insert lands right after the earlier siblings.
				SortCategories(root);

				UpdateHierarchy(Project, root);

				var deletedCategories =
					from category in Project.AllCategories
					join syncCategory in allSyncCategories on category.Id equals syncCategory.Id into j
					from syncCategory in j.DefaultIfEmpty()
					where syncCategory is null
					select category;

				// Materialized first because the loop changes the parent collections the query
				// reads from.
				foreach (Category category in deletedCategories.ToList())
				{
					category.Parent.Categories.RemoveItemInternal(category);
					Project.PersistenceManager.ChangeMap.Remove(category);
				}
			}
			else
			{
				Project.Categories.Clear();
			}
		}

		protected virtual void UpdateHierarchy(ICategoryHierarchyParent parent, List<SyncCategory> syncCategories)
		{
			// Categories tracked as Deleted can come back when the sync still lists their Id; they
			// are reused rather than recreated.
			List<Category> possibleOrphans = ChangeMapUtility.GetTrackedAs<Category>(Project.PersistenceManager.ChangeMap, EntityState.Deleted).ToList();

			foreach (SyncCategory syncCategory in syncCategories)
			{
				if (syncCategory.ExistingCategory is null)
				{
					Category newCategory = null;
					newCategory = possibleOrphans.FirstOrDefault(item => item.Id.Equals(syncCategory.Id));
					if (newCategory is null)
					{
						newCategory = new Category(parent, syncCategory.Id, syncCategory.Name)
						{
							CreatedBy = syncCategory.CreatedBy,
							CreatedOn = syncCategory.CreatedOn,
							ModifiedBy = syncCategory.ModifiedBy,
							ModifiedOn = syncCategory.ModifiedOn
						};
						newCategory._valueData.ReservedData = syncCategory.ReservedData;
						newCategory._valueData._staticIds = syncCategory.StaticIds;
					}
					else
					{
						// Removed from the list so the same category cannot be matched twice, and
						// its Deleted entry is dropped because it is live again.
						possibleOrphans.Remove(newCategory);
						Project.PersistenceManager.ChangeMap.Remove(newCategory);
					}

					parent.Categories.InsertItem(syncCategory.Index, newCategory);

					// Linking the new category here gives the recursive call below a parent to
					// insert children into.
					syncCategory.ExistingCategory = newCategory;
				}
				else
				{
					// Writes the name straight into the value data and then raises the change
					// event with the old value, so listeners still see a rename.
					if (string.CompareOrdinal(syncCategory.Name, syncCategory.ExistingCategory.Name) != 0)
					{
						string oldValue = syncCategory.ExistingCategory._valueData.Name;
						syncCategory.ExistingCategory._valueData.Name = syncCategory.Name;

						syncCategory.ExistingCategory.OnPropertyChanged(new CitaviPropertyChangedEventArgs(CategoryPropertyDescriptor.Name.PropertyEnum.ToString(), CategoryPropertyDescriptor.Name, oldValue, null, null), false);
					}

					if (syncCategory.ExistingCategory.Parent != parent || syncCategory.ExistingCategory.Index != syncCategory.Index)
					{
						// Places the category after its previous sibling, or first when Index is
						// 0; for example, Index 2 goes after parent.Categories[1].
						syncCategory.ExistingCategory.Reposition(parent, syncCategory.Index == 0 ? null : parent.Categories[syncCategory.Index - 1]);
					}
				}

				if (syncCategory.HasCategories)
				{
					UpdateHierarchy(syncCategory.ExistingCategory, syncCategory.Categories);
				}
			}
		}

		protected List<Reference> _referencesWithQuotationIndexChange = new List<Reference>();
		protected List<List<PropertyValuePair<Category>>> CategoryKnowledgeItemsPropertyValuesMap => LazyInitializer.EnsureInitialized(ref _categoryKnowledgeItemsPropertyValuesMap);
		/// <summary>
		/// Starts at 0 for each manager instance.
		/// </summary>
		internal long DbChangeset { get; set; } = 0;
		protected List<List<PropertyValuePair<Keyword>>> KeywordKnowledgeItemsPropertyValuesMap => LazyInitializer.EnsureInitialized(ref _keywordKnowledgeItemsPropertyValuesMap);

		internal DesktopMultiUserManager(Project project) : base(project)
		{
		}

		/// <summary>
		/// Deleted always wins, and Modified wins over Unchanged. For example, Modified plus
		/// Unchanged gives Modified. Any other state on either side, such as Added, throws.
		/// </summary>
		private static EntityState CombineEntityState(EntityState state1, EntityState state2)
		{
			switch (state1)
			{
				case EntityState.Deleted:
					return EntityState.Deleted;
				case EntityState.Modified:
					switch (state2)
					{
						case EntityState.Deleted:
							return EntityState.Deleted;

						case EntityState.Unchanged:
						case EntityState.Modified:
							return EntityState.Modified;

						default:
							throw new InvalidOperationException($"EntityState {state1} and EntityState {state2} cannot be combined.");
					}
				case EntityState.Unchanged:
					switch (state2)
					{
						case EntityState.Deleted:
							return EntityState.Deleted;

						case EntityState.Modified:
							return EntityState.Modified;

						case EntityState.Unchanged:
							return EntityState.Unchanged;

						default:
							throw new InvalidOperationException($"EntityState {state1} and EntityState {state2} cannot be combined.");
					}
				default:
					throw new InvalidOperationException($"EntityState {state1} is not supported.");
			}
		}

		/// <summary>
		/// Chooses the entity type from the group's entity name and passes false to the typed
		/// Delete overload. A name that matches no case returns without deleting anything.
		/// </summary>
		protected void Delete(IGrouping<ChangesetRowGroup, ChangesetRow> entityOperationGroup)
		{
			switch (entityOperationGroup.Key.EntityName)
			{
				case "Annotation":
					Delete(GetEntitiesById<Annotation>(entityOperationGroup), false);
					return;

				case "EntityLink":
					Delete(GetEntitiesById<EntityLink>(entityOperationGroup), false);
					return;

				case "Group":
					Delete(GetEntitiesById<Group>(entityOperationGroup), false);
					return;

				case "ImportGroup":
					Delete(GetEntitiesById<ImportGroup>(entityOperationGroup), false);
					return;

				case "Keyword":
					Delete(GetEntitiesById<Keyword>(entityOperationGroup), false);
					return;

				case "KnowledgeItem":
					Delete(GetEntitiesById<KnowledgeItem>(entityOperationGroup), false);
					return;

				case "Library":
					Delete(GetEntitiesById<Library>(entityOperationGroup), false);
					return;

				case "Location":
					Delete(GetEntitiesById<Location>(entityOperationGroup), false);
					return;

				case "Periodical":
					Delete(GetEntitiesById<Periodical>(entityOperationGroup), false);
					return;

				case "Person":
					Delete(GetEntitiesById<Person>(entityOperationGroup), false);
					return;

				case "Publisher":
					Delete(GetEntitiesById<Publisher>(entityOperationGroup), false);
					return;

				case "Reference":
					Delete(GetEntitiesById<Reference>(entityOperationGroup), false);
					return;

				case "SeriesTitle":
					Delete(GetEntitiesById<SeriesTitle>(entityOperationGroup), false);
					return;

				case "TaskItem":
					Delete(GetEntitiesById<TaskItem>(entityOperationGroup), false);
					return;
			}
		}
	}
}
