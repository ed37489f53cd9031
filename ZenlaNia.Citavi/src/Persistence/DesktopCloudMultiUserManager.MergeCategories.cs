/*
 * Merges a remote category tree, given as a flat list of SyncCategory nodes, into the project's
 * local categories. Each pass joins sync nodes to local Category objects through ExistingCategory
 * and handles one kind of difference: additions, moves to another parent, reordering among
 * siblings, remote deletions and renames. Most passes sort by Level and then sibling index, so
 * parents and earlier siblings are handled before the nodes that depend on them.
 * MergeAddedCategories fills ExistingCategory for new nodes, which the join-based passes rely on
 * to see them. Alongside the tree edits, entries in the persistence manager's ChangeMap and
 * LiveMap are trimmed or written for the keys "ParentCategory", "Index" and "Name".
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Persistence
{
    internal partial class DesktopCloudMultiUserManager : DesktopMultiUserManager
    {
       
        private void MergeAddedCategories(List<SyncCategory> allSyncCategories, SyncCategory root)
        {
            // The left join keeps non-root sync nodes whose ExistingCategory matches no local
            // category. Ordering by Level creates each parent before its children, and ToList
            // fixes the set before the loop changes the tree.
            foreach (var added in
                (from category in allSyncCategories.Where(sc => !sc.IsRoot)
                 join c in Project.AllCategories on category.ExistingCategory equals c into j
                 from c in j.DefaultIfEmpty()
                 where c == null
                 orderby category.Level, category.IndexDynamic()
                 select category)
                .ToList())
            {
                added.IsAddedRemotely = true;

                // A non-root parent is found by the sync parent's Id, either an existing category
                // or one created by an earlier iteration of this loop.
                var parent = added.Parent.IsRoot ? (ICategoryHierarchyParent)Project : Project.AllCategories.FindId(added.Parent.Id);

                // A null parent means the parent is gone locally. The node is flagged, placed at
                // top level under the Project and moved under the sync root, so the sync tree
                // mirrors where it actually lands.
                if (parent == null)
                {
                    added.IsParentDeletedLocally = true;

                    parent = Project;
                    added.Parent.Categories.Remove(added);
                    root.Categories.Add(added);
                    added.Parent = root;
                }

                Category newCategory = new(parent, added.Id, added.Name)
                {
                    CreatedBy = added.CreatedBy,
                    CreatedOn = added.CreatedOn,
                    ModifiedBy = added.ModifiedBy,
                    ModifiedOn = added.ModifiedOn,
                };
                newCategory._valueData.ReservedData = added.ReservedData;
                newCategory._valueData._staticIds = added.StaticIds;
                // The index is clamped to the child count: a computed index of 5 with 3 existing
                // children inserts at position 3, the end.
                parent.Categories.InsertItem(Math.Min(added.IndexDynamic(true), parent.Categories.Count), newCategory);

                // Linking the new category lets its children find it through FindId and lets the
                // later passes join on it.
                added.ExistingCategory = newCategory;
            }
        }


        private void MergeMovedCategoriesToNewParent(List<SyncCategory> allSyncCategories)
        {
            // Pairs each local category with its sync node where the parent Ids differ. The first
            // filter drops only nodes that were both added remotely and re-parented because their
            // parent was deleted locally.
            foreach (var moved in (from c in Project.AllCategories
                                   join a in allSyncCategories on c equals a.ExistingCategory
                                   where !a.IsAddedRemotely || !a.IsParentDeletedLocally
                                   where c.ParentCategory?.Id != a.Parent?.Id
                                   orderby a.Level, a.IndexDynamic()
                                   select (c, a))
                .ToList())
            {
                // Any recorded original ParentCategory and Index are removed from both maps before
                // the move is applied.
                ChangeMapUtility.GetEntityChange(Project.PersistenceManager.ChangeMap, moved.Item1)?.OriginalValuesMap?.Remove("ParentCategory");
                ChangeMapUtility.GetEntityChange(Project.PersistenceManager.ChangeMap, moved.Item1)?.OriginalValuesMap?.Remove("Index");
                ChangeMapUtility.GetEntityChange(Project.PersistenceManager.LiveMap, moved.Item1)?.OriginalValuesMap?.Remove("ParentCategory");
                ChangeMapUtility.GetEntityChange(Project.PersistenceManager.LiveMap, moved.Item1)?.OriginalValuesMap?.Remove("Index");

                var newParent = moved.Item2.Parent.IsRoot ? (ICategoryHierarchyParent)Project : moved.Item2.Parent.ExistingCategory;
                int index = moved.Item2.IndexDynamic(true);
                // The anchor is the sibling just before the target slot: index 2 anchors on the
                // child at index 1, and index 0 gives null.
                var after = index == 0 ? null : newParent.Categories[index - 1];
                moved.Item1.Reposition(newParent, after);

            }
        }

        private void MergeCategoryOrder(List<SyncCategory> allSyncCategories)
        {
            // Covers categories whose local Index differs from the sync index, skipping remote
            // deletions, which MergeDeletedCategories handles.
            foreach (var moved in (from c in Project.AllCategories
                                   join a in allSyncCategories on c equals a.ExistingCategory
                                   where !a.IsDeletedRemotely && c.Index != a.IndexDynamic(true)
                                   orderby a.Level, a.IndexDynamic()
                                   select (c, a))
                .ToList())
            {
                ChangeMapUtility.GetEntityChange(Project.PersistenceManager.ChangeMap, moved.Item1)?.OriginalValuesMap?.Remove("Index");
                ChangeMapUtility.GetEntityChange(Project.PersistenceManager.LiveMap, moved.Item1)?.OriginalValuesMap?.Remove("Index");
                var newParent = moved.Item2.Parent.IsRoot ? (ICategoryHierarchyParent)Project : moved.Item2.Parent.ExistingCategory;
                int index = moved.Item2.IndexDynamic(true);
                var after = index == 0 ? null : newParent.Categories[index - 1];
                // Unlike the previous pass, this reorders within the parent given by the sync tree
                // rather than re-parenting.
                newParent.Categories.Move(moved.Item1, after);
            }
        }

        private void MergeDeletedCategories(List<SyncCategory> allSyncCategories)
        {
            // Remote deletions are processed from the shallowest level down.
            foreach (var deleted in (from deleted in allSyncCategories.Where(sc => sc.IsDeletedRemotely)
                                     orderby deleted.Level, deleted.IndexDynamic()
                                     select deleted)
                .ToList())
            {
                MergeDeletedCategories(deleted);
            }
        }

        private void MergeDeletedCategories(SyncCategory syncCategory)
        {
            // A locally added category survives the remote deletion. If its parent was also added
            // locally, it stays under that parent; otherwise it moves to top level after the
            // project's last category.
            if (syncCategory.IsAddedLocally)
            {
                if (syncCategory.Parent.IsAddedLocally)
                {
                    return;
                }
                syncCategory.ExistingCategory.Reposition(Project, Project.Categories.Last());
            }

            // Children are visited first so that locally added ones are rescued before their
            // ancestor is removed.
            if (syncCategory.HasCategories)
            {
                foreach (var child in syncCategory.Categories)
                {
                    MergeDeletedCategories(child);
                }
            }

            // Only categories not added locally are detached and removed from both ChangeMap and
            // LiveMap.
            if (!syncCategory.IsAddedLocally)
            {
                syncCategory.ExistingCategory.Parent.Categories.Remove(syncCategory.ExistingCategory);
                Project.PersistenceManager.ChangeMap.Remove(syncCategory.ExistingCategory);
                Project.PersistenceManager.LiveMap.Remove(syncCategory.ExistingCategory);
            }
        }

        private void MergeChangedCategoryNames(List<SyncCategory> allSyncCategories)
        {
            // Finds categories whose name differs by ordinal comparison, excluding remote
            // deletions and locally added ones.
            var changedNames = (from a in Project.AllCategories
                                join c in allSyncCategories on a equals c.ExistingCategory
                                where !c.IsDeletedRemotely && !c.IsAddedLocally && !a.Name.Equals(c.Name, StringComparison.Ordinal)
                                select (a, c)
                                into p
                                select p)
                .Select(a => new
                {
                    a,
                    liveEntityChange = ChangeMapUtility.GetEntityChange(Project.PersistenceManager.ChangeMap, a.a),
                    addedEntityChange = ChangeMapUtility.GetEntityChange(Project.PersistenceManager.LiveMap, a.a)
                })
                .Where(a => a.liveEntityChange == null || a.liveEntityChange.EntityState != Breeze.ContextProvider.EntityState.Modified || !a.liveEntityChange.OriginalValuesMap.ContainsKey("Name"))
                .ToList();

            foreach (var changedName in changedNames)
            {
                changedName.a.a.Name = changedName.a.c.Name;
            }
        }

        private void MergePosition(List<SyncCategory> allSyncCategories)
        {
            // Each repositioned node gets a fresh Modified entry in ChangeMap listing
            // ParentCategory and Index, replacing any existing entry for that category.
            foreach (var added in allSyncCategories.Where(sc => sc.IsRepositioned))
            {
                var entityChange = new EntityChange(Breeze.ContextProvider.EntityState.Modified);
                entityChange.OriginalValuesMap["ParentCategory"] = null;
                entityChange.OriginalValuesMap["Index"] = null;
                Project.PersistenceManager.ChangeMap[added.ExistingCategory] = entityChange;
            }

        }

        /// <summary>
        /// Among the given siblings, names that match case-insensitively are grouped. The first of
        /// each group keeps its name and the rest are renamed with GetUniqueName, so "Notes" and
        /// "notes" leave the first untouched.
        /// </summary>
        private void MergeCategoryNames(IEnumerable<Category> categories)
        {
            var group = categories.GroupBy(c => c.Name.ToLowerInvariant());
            var duplicates = group.Where(g => g.Count() > 1).Select(g => g.ToList()).ToList();
            foreach (var list in duplicates)
            {
                foreach (var d in list.Skip(1))
                {
                    d.Name = d.Parent.Categories.GetUniqueName(d.Name);
                    // A Modified LiveMap entry loses its "Name" key, and the whole entry is
                    // removed once no original values remain.
                    var e = ChangeMapUtility.GetEntityChange(Project.PersistenceManager.LiveMap, d);
                    if (e is not null && e.EntityState == Breeze.ContextProvider.EntityState.Modified)
                    {
                        e.OriginalValuesMap.Remove("Name");
                        if (!e.OriginalValuesMap.Any())
                        {
                            Project.PersistenceManager.LiveMap.Remove(d);
                        }
                    }
                    e = ChangeMapUtility.GetEntityChange(Project.PersistenceManager.ChangeMap, d);
                    // ChangeMap records the rename, either as a new Modified entry or by adding
                    // "Name" to an existing entry whose state includes Modified.
                    if (e is null)
                    {
                        e = new EntityChange(Breeze.ContextProvider.EntityState.Modified);
                        e.OriginalValuesMap["Name"] = null;
                        Project.PersistenceManager.ChangeMap.Add(d, e);
                    }
                    else
                    {
                        switch (e.EntityState)
                        {
                            case Breeze.ContextProvider.EntityState.Modified:
                            // This case matches only the exact combined flag value, not Deleted
                            // alone.
                            case Breeze.ContextProvider.EntityState.Deleted | Breeze.ContextProvider.EntityState.Modified:
                                e.OriginalValuesMap["Name"] = null;
                                break;
                        }
                    }
                }
            }

            // Recursion applies the same check to each sibling set further down the tree.
            foreach (var c in categories)
            {
                if (c.HasChildren)
                {
                    MergeCategoryNames(c.Categories);
                }
            }
        }
    }
}
