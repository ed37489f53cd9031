/*
 * Applies incoming multi-user sync data to the local project: it records parent-reference links
 * from reference inserts and updates, merges newly synced keywords into existing keywords that
 * share their key, downloads and merges gzip-compressed JSON diff blobs from a temporary blob
 * container, rebuilds a category tree from a flat JSON list, and removes or repositions categories
 * deleted remotely. Parent-reference pairs and category knowledge-item property lists are
 * collected into shared collections that these methods fill but do not read back; the keyword
 * knowledge-item map is the one exception, read during keyword conflict merges. Keyword merging
 * switches the PersistenceManager flags AllowExistingKeys and IsMultiUserSyncMerge on and back off
 * around its work, and edits ChangeMap and LiveMap entries so the merged state is the one saved.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Breeze.ContextProvider;
using ZenlaNia.Azure.Storage;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Logging;
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;
using Azure.Storage.Blobs.Specialized;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure.Shared;
using KeywordPropertyDescriptor = ZenlaNia.Citavi.Metadata.KeywordPropertyDescriptor;
using ReferencePropertyDescriptor = ZenlaNia.Citavi.Metadata.ReferencePropertyDescriptor;

namespace ZenlaNia.Citavi.Persistence
{
    internal partial class DesktopCloudMultiUserManager : DesktopMultiUserManager
    {
        #region Events & Handlers
        // this has to happen before attributes are inserted to prevent FKV violations
        private void HandleReferenceInserts(JToken token)
        {
            // Only tokens that carry a ParentReference property are changed; every other token
            // passes through as it came.
            var jsonParentReference = token.SelectToken("ParentReference");
            if (jsonParentReference == null)
                return;

            // An empty ParentReference string makes the Guid constructor throw here, whereas
            // HandleReferenceUpdates maps an empty value to Guid.Empty.
            var objectId = new Guid(token.SelectToken("Id").Value<string>());
            var parentId = new Guid(jsonParentReference.Value<string>());
            // Removes the whole JProperty (the value token's parent) from the insert JSON, so the
            // reference is inserted without its parent link and the link lives only in
            // ParentReferenceTuples.
            jsonParentReference.Parent.Remove();
            ParentReferenceTuples.Add((objectId, parentId));

        }

        /// <summary>
        /// Returns true only for the ParentReference property, which is turned into an (id,
        /// parentId) pair; for any other known or unknown property it returns false and leaves the
        /// work to the caller.
        /// </summary>
        private bool HandleReferenceUpdates(JToken parentToken, JProperty childProperty, List<PropertyValuePair<Reference>> propertyValues)
        {
            var wasHandled = false;
            var referencePropertyDescriptor =
                ReferencePropertyDescriptor.TryGetPropertyDescriptor(childProperty.Name);

            // Property names without a reference descriptor are reported as not handled.
            if (referencePropertyDescriptor == null)
                return false;

            switch (referencePropertyDescriptor.PropertyId)
            {   
                case ReferencePropertyId.ParentReference:
                {
                    var id = new Guid(parentToken.SelectToken("Id").ToString());
                    var value = childProperty.Value.ToString();
                    // An empty value means the parent link was cleared; for example a reference
                    // with Id A and ParentReference "" is recorded as (A, Guid.Empty).
                    var parentId = string.IsNullOrEmpty(value) ? Guid.Empty : new Guid(value);
                    ParentReferenceTuples.Add((id, parentId));

                    wasHandled = true;
                    break;
                }
            }
            
            return wasHandled;
        }

        /// <summary>
        /// Adds synced keywords to the project; a new keyword whose Key already exists locally
        /// replaces the existing one, taking over its references, knowledge items and property
        /// values, and the old keyword is removed or marked deleted.
        /// </summary>
        protected override void InsertKeywordsWithConflictHandling(IEnumerable<Keyword> newKeywords)
        {
            // An empty sequence returns before any lookup or flag change.
            if (!newKeywords.Any())
                return;

            // We are storing a list of pairs with new and existing keywords that conflict (i.e. have the same textual key).
            // Once new keywords with a conflict are added in a for loop then we will perform a merge operation
            // for all conflicting objects with these pairs.
            // We cannot merge these objects while adding them to the collection because they require the project reference,
            // which does not exist while the project object is being initialized.
            var conflicts = newKeywords.Select(
                    newKeyword => new { newKeyword, existingKeyword = this.Project.Keywords.FindKey(newKeyword.Key) })
                .Where(a => a.existingKeyword != null)
                .Select(a => (a.newKeyword, a.existingKeyword))
                .ToList();

            // With no key clashes all keywords are added in one range call and no merge work is
            // needed.
            if (!conflicts.Any())
            {
                this.Project.Keywords.AddItemRange(newKeywords);
                return;
            }

            // add all items except conflicts
            this.Project.Keywords.AddItemRange(newKeywords.Except(conflicts.Select(item => item.Item1)));

            // In each tuple Item1 is the incoming keyword and Item2 the existing local keyword
            // with the same key.
            foreach (var conflict in conflicts)
            {
                var hasTempObject = false;

                try
                {
                    // Lets the incoming keyword be added even though its key is already taken; the
                    // finally block switches this back off even when the merge throws.
                    this.Project.PersistenceManager.AllowExistingKeys = true;

                    // Adding this item right away reserves the Key and writes it into the ChangeMap.
                    // Otherwise it's not part of the ChangeMap because there is no conflict handling in SetChangeMap()

                    this.Project.Keywords.AddItem(conflict.Item1);
                    // Marks that both keywords now sit in the collection, so the finally block
                    // knows it must take out the old one; if AddItem throws, the existing keyword
                    // stays in place.
                    hasTempObject = true;

                    // Merge the ReferenceKeywords (ForEach is possible, MergeReferences() uses Sets)

                    foreach (var entityChange in conflict.Item1.MergeReferences(conflict.Item2).ToList()
                        .Select(reference => new { reference, entityChange = GetOrCreateEntityChange(reference, EntityState.Modified) })
                        .Select(a => a.entityChange)
                        .Where(entityChange => entityChange.EntityState == EntityState.Modified))
                    {
                        // reset Keywords to trigger the re-save of the Reference
                        EntityChangeUtility.SetDirty(entityChange, ReferencePropertyId.Keywords, null);
                    }

                    // Before the knowledge items move to the new keyword, each one gets a Modified
                    // change whose OriginalValuesMap holds its keyword ids as they are now, so the
                    // keyword switch shows up as a change; an existing Modified entry keeps the
                    // first original value it recorded, and entries in other states are left
                    // alone.
                    foreach (var knowledgeItem in conflict.Item2.KnowledgeItems)
                    {
                        var entityChange = this.Project.PersistenceManager.GetEntityChange(knowledgeItem);
                        if (entityChange == null)
                        {
                            entityChange = new EntityChange(EntityState.Modified);
                            entityChange.OriginalValuesMap["Keywords"] =
                                knowledgeItem.Keywords.GetJoinedIds();
                            this.Project.PersistenceManager.ChangeMap[knowledgeItem] = entityChange;
                        }
                        else
                        {
                            if (entityChange.EntityState == EntityState.Modified &&
                                !entityChange.OriginalValuesMap.ContainsKey("Keywords"))
                            {
                                entityChange.OriginalValuesMap["Keywords"] =
                                    knowledgeItem.Keywords.GetJoinedIds();
                            }
                        }
                    }

                    try
                    {
                        // The flag is raised only for the knowledge-item merge; ToList forces the
                        // merge result to be enumerated while the flag is still set.
                        this.Project.PersistenceManager.IsMultiUserSyncMerge = true;

                        // Merge the KeywordKnowledgeItems
                        conflict.Item1.MergeKnowledgeItems(conflict.Item2).ToList();
                    }
                    finally
                    {
                        this.Project.PersistenceManager.IsMultiUserSyncMerge = false;
                    }

                    // If the already present keyword is a target in KeywordKnowledgeItemsPropertyValuesMap combine it
                    // this has to happen after KnowledgeItems were merged or the merge might add the keyword KnowledgeItems to the target
                    if (_keywordKnowledgeItemsPropertyValuesMap != null)
                    {
                        // Finds the first property-value list whose Id pair equals the incoming
                        // keyword's id, meaning that keyword is waiting for its knowledge items to
                        // be linked.
                        var targeted = KeywordKnowledgeItemsPropertyValuesMap.SelectMany(pV=>pV, (pV,pair) => new{pV,pair}).Where(a => a.pair.Property==KeywordPropertyDescriptor.Id && a.pair.Value.ToGuid() ==conflict.Item1.Id).Select(a=>a.pV).FirstOrDefault();
                        if (targeted != null)
                        {
                            var relatedKnowledgeItems = targeted.Where(p => p.Property == KeywordPropertyDescriptor.KnowledgeItems).FirstOrDefault();
                            if (relatedKnowledgeItems != null)
                            {
                                // Only a List<Guid> value is extended; for example a pending list
                                // [K1] plus existing knowledge items K2 and K3 becomes [K1, K2,
                                // K3]. Values of other types are left as they are.
                                if (relatedKnowledgeItems.Value is List<Guid> targetKnowledgeItems)
                                    targetKnowledgeItems.AddRange(conflict.Item2.KnowledgeItems.Select(k=>k.Id));
                            }
                        }
                    }


                }
                finally
                {
                    // Runs on success and failure alike, so AllowExistingKeys never stays on after
                    // this conflict.
                    this.Project.PersistenceManager.AllowExistingKeys = false;

                    if (hasTempObject)
                    {
                        // The existing keyword leaves the collection; its change entry then
                        // decides what happens: a keyword still in the Added state was never
                        // stored, so its entry is simply dropped from whichever map held it, while
                        // a Modified or Unchanged one becomes Deleted with its original values
                        // cleared. Any other state is left as it is.
                        this.Project.Keywords.RemoveItemInternal(conflict.Item2);

                        var (entityChange, entityChangeSource) = GetOrCreateEntityChangeWithSource(conflict.Item2, EntityState.Deleted);
                        switch (entityChange.EntityState)
                        {
                            case EntityState.Added:
                                switch (entityChangeSource)
                                {
                                    case EntityChangeSource.ChangeMap:
                                        this.Project.PersistenceManager.ChangeMap.Remove(conflict.Item2);
                                        break;
                                    case EntityChangeSource.LiveMap:
                                        this.Project.PersistenceManager.LiveMap.TryRemove(conflict.Item2, out var _);
                                        break;
                                }

                                break;
                            case EntityState.Modified:
                            case EntityState.Unchanged:
                                entityChange.EntityState = EntityState.Deleted;
                                entityChange.OriginalValuesMap.Clear();
                                break;
                        }
                    }
                }

                // Set Keyword properties as Dirty if the conflicted object was modified.

                var dirtyProperties = KeywordPropertyDescriptor.GetPropertyDescriptors()
                    .Where(propertyDescriptor => propertyDescriptor.CanSetValue && !propertyDescriptor.IsPartOfKey)
                    .Where(property => conflict.Item1.MergePropertyValues(conflict.Item2, property))
                    .Select(property => property.PropertyEnum).ToList();

                // Dirty properties are the settable, non-key properties for which
                // MergePropertyValues reported a change; the new Modified entry replaces any
                // ChangeMap entry the incoming keyword already had.
                if (dirtyProperties.Any())
                {
                    var entityChange = new EntityChange(EntityState.Modified);
                    EntityChangeUtility.SetDirty(entityChange, dirtyProperties);
                    this.Project.PersistenceManager.ChangeMap[conflict.Item1] = entityChange;
                }
            }
        }

        /// <summary>
        /// Reads every blob in the temporary container as gzip-compressed JSON and folds them into
        /// one JObject; returns null when the container holds no blobs.
        /// </summary>
        private static async Task<JObject> MergeDiffBlobs(DesktopCloudChangesetDiffResult diffInfo, CancellationToken cancellationToken)
        {
            // The container URI plus the GARRETRA token forms the client address; the GARRETRA string is
            // expected to begin with its own query separator.
            var temporaryContainer = new BlobContainerClient(new Uri(diffInfo.DesktopCloudChangesetDiffInfo.TemporaryContainerAccess.Uri + diffInfo.DesktopCloudChangesetDiffInfo.TemporaryContainerAccess.SharedAccessSignature));
            
            // Arrays from later blobs are appended to earlier ones and null values overwrite
            // existing ones; for example {"a":[1]} merged with {"a":[2]} gives {"a":[1,2]}.
            var mergeSettings = new JsonMergeSettings()
            {
                MergeArrayHandling = MergeArrayHandling.Concat,
                MergeNullValueHandling = MergeNullValueHandling.Merge
            };

            JObject diff = null;
            var blockBlobClients = new List<BlockBlobClient>();
            // All blob clients are listed first and read afterwards, in the order the listing
            // returns them.
            await foreach (var blobItem in temporaryContainer.GetBlobsAsync())
            {
                blockBlobClients.Add(temporaryContainer.GetBlockBlobClient(blobItem.Name));
            }

            foreach (var blockBlobClient in blockBlobClients)
            {
                using (var blobStream = await blockBlobClient.OpenReadAsync())
                {
                    using (var zipStream = new GZipStream(blobStream, CompressionMode.Decompress))
                    {
                        using (var streamReader = new StreamReader(zipStream))
                        {
                            var jsonTextReader = new JsonTextReader(streamReader);
                            // The first blob becomes the base object and every later blob is
                            // merged into it.
                            if (diff == null)
                                diff = await JObject.LoadAsync(jsonTextReader, cancellationToken);
                            else
                                diff.Merge(await JObject.LoadAsync(jsonTextReader, cancellationToken), mergeSettings);
                        }
                    }
                }
            }


            return diff;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Builds SyncCategory nodes from the flat JSON list, links them into a tree under an
        /// invisible root, hands the tree to the base overload and queues knowledge-item links for
        /// each category that still exists afterwards.
        /// </summary>
        private void UpdateCategoryHierarchy(IEnumerable<JToken> jsonCategoryHierarchy)
        {
            // The json is a flat structure that we need to reconstitute into a tree with the root being invisible.
            // First step is to get the categories only and then test if they exist to branch off into updates and inserts.

            var allSyncCategories = new List<SyncCategory>();
            foreach (var categoryHierarchy in jsonCategoryHierarchy)
            {
                var category = new SyncCategory();
                foreach (var property in categoryHierarchy.Children<JProperty>())
                {
                    switch (property.Name)
                    {
                        case "Id":
                            // Each property takes the first value it holds; Id, CreatedOn and
                            // Index throw if the value cannot be converted.
                            category.Id = new Guid(property.Values().First().Value<string>());
                            break;
                        case "Name":
                            category.Name = property.Values().First().Value<string>();
                            break;
                        case "CreatedBy":
                            category.CreatedBy = property.Values().First().Value<string>();
                            break;
                        case "CreatedOn":
                            category.CreatedOn = property.Values().First().Value<DateTime>();
                            break;
                        case "Index":
                            category.Index = property.Values().First().Value<int>();
                            break;
                        case "KnowledgeItems":
                            category.KnowledgeItemIds = property.Values().First().Value<string>();
                            break;
                        case "ModifiedBy":
                            category.ModifiedBy = property.Values().First().Value<string>();
                            break;
                        case "ModifiedOn":
                            category.ModifiedOn = property.Values().First().Value<DateTime>();
                            break;
                        case "ReservedData":
                            category.ReservedData = property.Values().First().Value<string>();
                            break;
                        case "StaticIds":
                            // StaticIds are parsed from the property's JSON text as an array of
                            // Guids.
                            category.StaticIds = JsonConvert.DeserializeObject<List<Guid>>(property.Value.ToString());
                            break;
                    }
                }
                // ExistingCategory stays null for categories not yet in the local project, which
                // marks them as inserts rather than updates.
                category.ExistingCategory = this.Project.AllCategories.FindId(category.Id);
                allSyncCategories.Add(category);
            }

            // Then create the tree structure.

            var root = new SyncCategory {IsRoot = true, Name = "SyncCategoryRoot"};
            foreach (var categoryHierarchy in jsonCategoryHierarchy)
            {
                var id = new Guid(categoryHierarchy.SelectToken("Id").Value<string>());
                // Every id here was parsed in the first pass from the same tokens, so First finds
                // a match; with duplicate ids the first parsed category is used.
                var syncCategory = allSyncCategories.Where(syncCategory => syncCategory.Id == id).First();
                var parentJToken = categoryHierarchy.SelectToken("ParentCategory", errorWhenNoMatch:false);
                var parentId = Guid.Empty;
                // A missing, null or empty ParentCategory leaves parentId as Guid.Empty, which
                // puts the category at top level.
                if (parentJToken != null && !string.IsNullOrEmpty(parentJToken.Value<string>()))
                {
                    parentId = new Guid(categoryHierarchy.SelectToken("ParentCategory").Value<string>());
                }

                if (parentId == Guid.Empty)
                {
                    // This check needs to come first since "IsRoot" is not Guid.Empty
                    syncCategory.Parent = root;
                    root.Categories.Add(syncCategory);
                }
                else
                {
                    // A parent id not present in the synced list does not drop the category: it is
                    // attached to the root and becomes top level.
                    var parent = allSyncCategories.Where(syncCategory => syncCategory.Id == parentId).FirstOrDefault();
                    if (parent != null)
                    {
                        syncCategory.Parent = parent;
                        parent.Categories.Add(syncCategory);
                    }
                    else
                    {
                        syncCategory.Parent = root;
                        root.Categories.Add(syncCategory);
                    }
                }
            }

            // Finally sort the tree and apply it: the base inserts, moves, renames and removes
            // categories so the local tree matches the synced one (or, while the local hierarchy
            // has unsaved edits, only adjusts the change map so the local state wins).
            SortCategories(root.Categories);
            // Categories are sorted before the base overload receives them, so the base works on
            // the ordered tree.
            UpdateCategoryHierarchy(allSyncCategories, root.Categories);
            // Save Categories to bridge them in OnSaveChanges after CategoryReferences where saved
            foreach (var syncCategory in allSyncCategories.Where(i => i.KnowledgeItemIds != null))
            {
                // The lookup runs after the hierarchy update, so categories inserted by it are
                // found; categories still missing locally get no knowledge-item entry.
                var category = Project.AllCategories.FindId(syncCategory.Id);
                if(category !=null)
                    CategoryKnowledgeItemsPropertyValuesMap.Add(new List<PropertyValuePair<Category>>{new PropertyValuePair<Category>(CategoryPropertyDescriptor.Id, category.Id),new PropertyValuePair<Category>(CategoryPropertyDescriptor.KnowledgeItems, syncCategory.KnowledgeItemIds)});
            }
            
            
            // Reached only when every step above completed without throwing.
            Telemetry.TrackTrace("MultiUserManager.CategoryUpdater: Category hierarchy has been updated.");
        }

        /// <summary>
        /// Removes categories deleted on the server, except categories added locally that have not
        /// been saved yet, which are kept and moved instead.
        /// </summary>
        private void UpdateCategoryHierarchy(IEnumerable<Category> remotelyDeletedCategories)
        {
            // Ordering by Level then Index handles parents before their children and siblings in
            // their displayed order.
            remotelyDeletedCategories = remotelyDeletedCategories.OrderBy(c => c.Level).ThenBy(c => c.Index);
            
            // A locally added category whose parent was also added locally is left with its whole
            // subtree; one whose parent was not is moved after the project's last category.
            // Children are handled recursively before the category itself, and any category not
            // added locally is removed from its parent and from both change maps.
            void RepositionAddedLocallyAndParentDeletedRemotely(Category category)
            {
                if (
                    // Added locally?
                    this.Project.PersistenceManager.ChangeMap.GetEntityState(category)
                        .HasFlag(EntityState.Added) ||
                    this.Project.PersistenceManager.LiveMap.GetEntityState(category)
                        .HasFlag(EntityState.Added))
                {
                    // Was the parent added locally as well? Leave the subtree alone.
                    if (this.Project.PersistenceManager.ChangeMap
                            .GetEntityState(category.ParentCategory).HasFlag(EntityState.Added) ||
                        this.Project.PersistenceManager.LiveMap
                            .GetEntityState(category.ParentCategory).HasFlag(EntityState.Added))
                    {
                        return;
                    }

                    // Move to end of collection.
                    category.Reposition(this.Project, this.Project.Categories.Last());
                }

                if (category.HasChildren)
                {
                    // The child list is copied because the recursive call can remove children from
                    // this collection while it is being walked.
                    foreach (var subcategory in category.Categories.ToList())
                    {
                        RepositionAddedLocallyAndParentDeletedRemotely(subcategory);
                    }
                }

                // Not added locally, remove
                if (!this.Project.PersistenceManager.ChangeMap
                        .GetEntityState(category).HasFlag(EntityState.Added) &&
                    !this.Project.PersistenceManager.LiveMap
                        .GetEntityState(category).HasFlag(EntityState.Added))
                {
                    // The category is removed from its parent's list and its entries in ChangeMap
                    // and LiveMap are dropped.
                    category.Parent.Categories.Remove(category);

                    this.Project.PersistenceManager.ChangeMap.Remove(category);
                    this.Project.PersistenceManager.LiveMap.Remove(category);
                }
            }
            
            // A snapshot of the ordered list is iterated so changes to the category tree do not
            // re-evaluate the lazy ordering during the loop.
            foreach (var remotelyDeletedCategory in remotelyDeletedCategories.ToList())
            {
                RepositionAddedLocallyAndParentDeletedRemotely(remotelyDeletedCategory);
            }
        }
        #endregion
    }
}
