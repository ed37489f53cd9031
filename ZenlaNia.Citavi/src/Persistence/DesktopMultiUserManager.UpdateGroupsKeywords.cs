/*
 * Applies incoming multi-user change sets to entity links, groups and keywords that are already
 * loaded in the local project. Each inner list describes one entity as property/value pairs,
 * including an Id pair that is used to find the local entity. Entities that are not found locally
 * are skipped. For each entity found, its local EntityChange state decides what happens: locally
 * added entities are left alone; modified entities drop incoming values for properties edited
 * locally; unchanged entities drop values flagged false by WillUpdateMultiUserChanges before the
 * rest are applied. Groups and keywords also check whether the incoming values would give them the
 * key of another local entity. If so, that entity is merged into the existing one and then
 * removed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Breeze.ContextProvider;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Logging;

namespace ZenlaNia.Citavi.Persistence
{
  internal abstract partial class DesktopMultiUserManager : MultiUserManager
  {
    #region Protected Methods

    /// <summary>
    /// Each inner list must contain a pair for EntityLinkPropertyDescriptor.Id, because First()
    /// throws when it is missing. The lists are trimmed in place, so callers see the reduced lists
    /// afterwards.
    /// </summary>
    protected void UpdateEntityLinks( List<List<PropertyValuePair<EntityLink>>> propertyValuesMap )
    {
      foreach ( List<PropertyValuePair<EntityLink>> entityLinkPropertyValues in propertyValuesMap )
      {
        Guid entityLinkId = entityLinkPropertyValues.Where( pair => pair.Property == EntityLinkPropertyDescriptor.Id ).Select( pair => pair.Value.ToGuid() ).First();
        // A link that is not in the local project gets no update here.
        EntityLink existingEntityLink = Project.EntityLinks.FindId( entityLinkId );
        if ( existingEntityLink is not null )
        {
          EntityChange existingEntityLinkEntityChange = Project.PersistenceManager.GetEntityChange( existingEntityLink );
          // An entity without a tracked change is handled as Unchanged. A Deleted state matches no
          // case and is ignored.
          switch ( existingEntityLinkEntityChange?.EntityState ?? EntityState.Unchanged )
          {
            case EntityState.Added:
              // The item is added locally and doesn't exist on the server yet. Don't apply multi user updates.
              break;
            case EntityState.Modified:
              //Conflict: Handle simple multi-user property updates and local property modifications.
              List<string> syncEqualsLocalPropertyNames = existingEntityLink.WillUpdateMultiUserChanges( entityLinkPropertyValues ).
                                                                             Where( item => !item.Item2 ).
                                                                             Select( item => item.Item1.Property.ToString() ).
                                                                             ToList();
              // The false-flagged names are collected before this RemoveAll, because the RemoveAll
              // drops pairs from the list. The OriginalValuesMap keys are removed only after it,
              // so locally edited properties are still filtered out. Example: pairs Id, Title,
              // Notes with Title in OriginalValuesMap and flagged false leave Id, Notes, and Title
              // is then dropped from the map.
              entityLinkPropertyValues.RemoveAll( pair => existingEntityLinkEntityChange.OriginalValuesMap.ContainsKey( pair.Property.ToString() ) );
              // Removing these names from OriginalValuesMap means those properties no longer count
              // as local edits for this entity.
              foreach ( string propertyName in syncEqualsLocalPropertyNames )
              {
                existingEntityLinkEntityChange.OriginalValuesMap.Remove( propertyName );
              }

              //Call the MultiUser method only if thare still are changes to be applied.
              if ( entityLinkPropertyValues.Count > 1 )
                existingEntityLink.UpdateMultiUserChanges( entityLinkPropertyValues );
              break;
            case EntityState.Unchanged:
              //When there are no local concurrent edits, apply multi user updates to the local database.
              var propertiesToRemove = existingEntityLink.WillUpdateMultiUserChanges( entityLinkPropertyValues ).
                                                          Where( item => !item.Item2 ).
                                                          Select( item => item.Item1.Property ).
                                                          ToList( );
              // Unlike the Modified case, OriginalValuesMap is not consulted here, because there
              // are no local original values to protect.
              entityLinkPropertyValues.RemoveAll( pv => propertiesToRemove.Contains( pv.Property ) );
              // The threshold leaves room for the Id pair. Id plus one other property calls the
              // update, while Id alone does not.
              if ( entityLinkPropertyValues.Count > 1 )
                existingEntityLink.UpdateMultiUserChanges( entityLinkPropertyValues );
              break;
          }
        }
      }
    }

    /// <summary>
    /// Follows the same flow as UpdateEntityLinks. It adds a check that the group's key after the
    /// update would not collide with another local group.
    /// </summary>
    protected void UpdateGroupsWithConflictHandling( List< List< PropertyValuePair< Group > > > propertyValuesMap )
    {
      foreach ( List<PropertyValuePair<Group>> groupPropertyValues in propertyValuesMap )
      {
        // First() throws if the list has no Id pair.
        Guid groupId = groupPropertyValues.Where( pair => pair.Property == GroupPropertyDescriptor.Id ).Select( pair => pair.Value.ToGuid() ).First();
        Group existingGroup = Project.Groups.FindId( groupId );

        if ( existingGroup is not null )
        {
          // GetKeyPreview works out the key the existing group would have with the incoming
          // values. FindKey looks for any group that already holds that key.
          Group conflictingGroup = Project.Groups.FindKey( GetKeyPreview( existingGroup, groupPropertyValues ) );
          // Finding the group itself, or no group, means the key change does not collide.
          if ( ( conflictingGroup is null ) || ( conflictingGroup == existingGroup ) )
          {
            // There is no conflict, proceed with regular multi-user changes handling
            EntityChange existingGroupEntityChange = Project.PersistenceManager.GetEntityChange( existingGroup );
            // A missing change counts as Unchanged. A Deleted state matches no case and leaves the
            // group untouched.
            switch ( existingGroupEntityChange?.EntityState ?? EntityState.Unchanged )
            {
              case EntityState.Added:
                // The item is added locally and doesn't exist on the server yet. Don't apply multi user updates.
                break;
              case EntityState.Modified:
                //Conflict: Handle simple multi-user property updates and local property modifications.
                List<string> syncEqualsLocalPropertyNames = existingGroup.WillUpdateMultiUserChanges( groupPropertyValues ).
                                                                          Where( item => !item.Item2 ).
                                                                          Select( item => item.Item1.Property.ToString() ).
                                                                          ToList();
                // Pairs for properties that have local original values are dropped, so local edits
                // take precedence over incoming values for those properties.
                groupPropertyValues.RemoveAll( pair => existingGroupEntityChange.OriginalValuesMap.ContainsKey( pair.Property.ToString() ) );
                foreach ( string propertyName in syncEqualsLocalPropertyNames )
                {
                  existingGroupEntityChange.OriginalValuesMap.Remove( propertyName );
                }

                //Call the MultiUser method only if thare still are changes to be applied.
                if ( groupPropertyValues.Count > 1 )
                  existingGroup.UpdateMultiUserChanges( groupPropertyValues );
                break;
              case EntityState.Unchanged:
                //When there are no local concurrent edits, apply multi user updates to the local database.
                var propertiesToRemove = existingGroup.WillUpdateMultiUserChanges( groupPropertyValues ).
                                                       Where( item => !item.Item2 ).
                                                       Select( item => item.Item1.Property ).
                                                       ToList();
                groupPropertyValues.RemoveAll( pv => propertiesToRemove.Contains( pv.Property ) );
                if ( groupPropertyValues.Count > 1 )
                  existingGroup.UpdateMultiUserChanges( groupPropertyValues );
                break;
            }
          }
          else
          {
            // Conflicting group was detected. Proceed with conflict handling.
            existingGroup.UpdateMultiUserChanges(groupPropertyValues);

            // Move references and entity links to the local existing group, mark them as dirty.
            foreach ( var referenceEntityChange in existingGroup.MergeReferences( conflictingGroup ).Select( reference => new { reference, entityChange = GetOrCreateEntityChange( reference, EntityState.Modified ) } ).Select( a => a.entityChange ).ToList().Where( entityChange => entityChange.EntityState == EntityState.Modified ) )
            {
              // Only changes in the Modified state are marked dirty on the Groups property.
              // Changes obtained in another state, such as Added, are left as they are.
              EntityChangeUtility.SetDirty( referenceEntityChange, ReferencePropertyId.Groups );
            }
            // Knowledge items moved from the conflicting group get the same treatment as
            // references, keyed on KnowledgeItemPropertyId.Groups.
            foreach ( var knowledgeItemEntityChange in existingGroup.MergeKnowledgeItems( conflictingGroup ).ToList().Select( knowledgeItem => new { knowledgeItem, entityChange = GetOrCreateEntityChange( knowledgeItem, EntityState.Modified ) } ).Select( a => a.entityChange ).ToList().Where( entityChange => entityChange.EntityState == EntityState.Modified ) )
            {
              EntityChangeUtility.SetDirty( knowledgeItemEntityChange, KnowledgeItemPropertyId.Groups );
            }

            // Starts as null so that at most one EntityChange is fetched for the existing group.
            // The key-property and non-key-property blocks below share it.
            EntityChange existingGroupEntityChange = null;

            // Copy remote key property values to the local existing group, mark the group as dirty.
            var conflictingKeyProperties = existingGroup.CopyKeyPropertyValuesFrom(conflictingGroup).ToList();
            // CopyKeyPropertyValuesFrom returns the key properties it copied. When it returns
            // none, no change is created for the group.
            if ( conflictingKeyProperties.Any() )
            {
              if ( existingGroupEntityChange == null )
              {
                existingGroupEntityChange = GetOrCreateEntityChange( existingGroup, EntityState.Modified );
              }
              if ( existingGroupEntityChange.EntityState == EntityState.Modified )
              {
                EntityChangeUtility.SetDirty( existingGroupEntityChange, conflictingKeyProperties );
              }
            }

            // Set all remote, non-key property values to the local group, mark the value as dirty.
            var conflictingNonKeyProperties = GroupPropertyDescriptor.GetPropertyDescriptors().Where( propertyDescriptor => propertyDescriptor.CanSetValue && !propertyDescriptor.IsPartOfKey ).Where( property => existingGroup.MergePropertyValues( conflictingGroup, property ) ).Select( property => property.PropertyEnum ).ToList();
            // Only properties for which MergePropertyValues returns true are marked dirty. The
            // candidates are settable properties that are not part of the key.
            if ( conflictingNonKeyProperties.Any() )
            {
              if ( existingGroupEntityChange is null )
              {
                existingGroupEntityChange = GetOrCreateEntityChange( existingGroup, EntityState.Modified );
              }
              if ( existingGroupEntityChange.EntityState == EntityState.Modified )
              {
                EntityChangeUtility.SetDirty( existingGroupEntityChange, conflictingNonKeyProperties );
              }
            }

            // Delete the remote group
            Project.Groups.Remove(conflictingGroup);
            (EntityChange entityChange, EntityChangeSource entityChangeSource) = GetOrCreateEntityChangeWithSource( conflictingGroup, EntityState.Deleted );
            // The change is requested as Deleted, but an existing change keeps its own state, so
            // the outcome depends on that state.
            switch ( entityChange.EntityState )
            {
              // A conflicting group that was added locally is removed from whichever map its
              // change came from. This means no deletion is recorded for it.
              case EntityState.Added:
                switch ( entityChangeSource )
                {
                  case EntityChangeSource.ChangeMap:
                    Project.PersistenceManager.ChangeMap .Remove( conflictingGroup );
                    break;
                  case EntityChangeSource.LiveMap:
                    // TryRemove overwrites entityChange through its out parameter; the variable is
                    // not used afterwards.
                    Project.PersistenceManager.LiveMap.TryRemove( conflictingGroup, out entityChange );
                    break;
                }
                break;
              // Already-tracked groups are turned into deletions. Their original values are
              // cleared because they no longer describe pending edits.
              case EntityState.Unchanged:
              case EntityState.Modified:
                entityChange.EntityState = EntityState.Deleted;
                entityChange.OriginalValuesMap.Clear();
                break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Mirrors the group handling, with two differences. Knowledge-item values are routed
    /// separately, and in a key conflict the incoming values are applied last.
    /// </summary>
    protected virtual void UpdateKeywordsWithConflictHandling(List<List<PropertyValuePair<Keyword>>> propertyValuesMap)
    {
      foreach ( List<PropertyValuePair<Keyword>> keywordPropertyValues in propertyValuesMap )
      {
        // The Id is read with GetValue here rather than with the First() lookup used for groups
        // and links.
        var keywordId = keywordPropertyValues.GetValue( KeywordPropertyDescriptor.Id ).ToGuid();
        Keyword existingKeyword = Project.Keywords.FindId( keywordId );

        if ( existingKeyword is not null )
        {
          // A collision exists when another local keyword already holds the key the existing
          // keyword would get.
          Keyword conflictingKeyword = Project.Keywords.FindKey( GetKeyPreview( existingKeyword, keywordPropertyValues ) );
          if ( ( conflictingKeyword is null ) || ( conflictingKeyword == existingKeyword ) )
          {
            // There is no conflict, proceed with regular multi-user changes handling

            // 149158 Mind the keyword KnowledgeItems for later on. We'll need it in the RelationalMultiUserManager.
            PropertyValuePair<Keyword> keywordKnowledgeItemValues = keywordPropertyValues.Where(pair => pair.Property == KeywordPropertyDescriptor.KnowledgeItems).FirstOrDefault();
            // The KnowledgeItems pair, together with the Id pair, is queued in
            // KeywordKnowledgeItemsPropertyValuesMap. It is then removed from this list, so the
            // switch below never applies it. This only happens when there is no key conflict.
            if (keywordKnowledgeItemValues != null)
            {
              KeywordKnowledgeItemsPropertyValuesMap.Add(new List<PropertyValuePair<Keyword>>()
              {
                keywordPropertyValues.Where(p => p.Property == KeywordPropertyDescriptor.Id).First(),
                keywordKnowledgeItemValues
              });
              // Once the pair is removed, a list of Id plus KnowledgeItems alone shrinks to one
              // pair and skips UpdateMultiUserChanges.
              keywordPropertyValues.Remove(keywordKnowledgeItemValues);
            }
            EntityChange existingKeywordEntityChange = Project.PersistenceManager.GetEntityChange(existingKeyword);
            // A missing change counts as Unchanged. A Deleted keyword matches no case and is not
            // updated.
            switch ( existingKeywordEntityChange?.EntityState ?? EntityState.Unchanged )
            {
              case EntityState.Added:
                // The item is added locally and doesn't exist on the server yet. Don't apply multi user updates.
                break;
              case EntityState.Modified:
                //Conflict: Handle simple multi-user property updates and local property modifications.
                List<string> syncEqualsLocalPropertyNames = existingKeyword.WillUpdateMultiUserChanges( keywordPropertyValues ).
                                                                            Where( item => !item.Item2 ).
                                                                            Select( item => item.Item1.Property.ToString() ).
                                                                            ToList();
                // Incoming values for locally edited properties are discarded. The entries flagged
                // false are then removed from OriginalValuesMap, in the same order as for groups.
                keywordPropertyValues.RemoveAll( pair => existingKeywordEntityChange.OriginalValuesMap.ContainsKey( pair.Property.ToString() ) );
                foreach ( string propertyName in syncEqualsLocalPropertyNames )
                {
                  existingKeywordEntityChange.OriginalValuesMap.Remove( propertyName );
                }

                //Call the MultiUser method only if thare still are changes to be applied.
                if (keywordPropertyValues.Count > 1)
                {
                  // KnowledgeItems pairs are excluded before the update. Knowledge items for this
                  // keyword are not applied through this call.
                  List<PropertyValuePair<Keyword>> keywordPropertyValuesWithoutKnowledgeItems = keywordPropertyValues.Except(keywordPropertyValues.Where(pair => pair.Property == KeywordPropertyDescriptor.KnowledgeItems)).ToList();
                  existingKeyword.UpdateMultiUserChanges( keywordPropertyValuesWithoutKnowledgeItems );
                }
                break;
              case EntityState.Unchanged:
                //When there are no local concurrent edits, apply multi user updates to the local database.
                var propertiesToRemove = existingKeyword.WillUpdateMultiUserChanges( keywordPropertyValues ).
                                                         Where( item => !item.Item2 ).
                                                         Select( item => item.Item1.Property ).
                                                         ToList();
                // Only pairs that WillUpdateMultiUserChanges flags true survive, along with any
                // pair it does not report.
                keywordPropertyValues.RemoveAll( pv => propertiesToRemove.Contains( pv.Property ) );
                if ( keywordPropertyValues.Count > 1 )
                  existingKeyword.UpdateMultiUserChanges( keywordPropertyValues );

                break;

            }
          }
          else
          {
            // Conflicting keyword was detected. Proceed with conflict handling.
            EntityChange existingEntityChange = null;

            // Move references and entity links to the local existing keyword, mark them as dirty.
            foreach ( var referenceEntityChange in existingKeyword.MergeReferences( conflictingKeyword ).ToList().Select( reference => new { reference, entityChange = GetOrCreateEntityChange( reference, EntityState.Modified ) } ).Select( a => a.entityChange ).ToList().Where( entityChange => entityChange.EntityState == EntityState.Modified ) )
            {
              EntityChangeUtility.SetDirty( referenceEntityChange, ReferencePropertyId.Keywords );
            }
            // The merged knowledge items are materialized once. The same list drives both the
            // dirty marking of the items and the decision to mark the keyword itself.
            var knowledgeItems = existingKeyword.MergeKnowledgeItems( conflictingKeyword ).ToList();
            foreach (var knowledgeItemEntityChange in knowledgeItems.Select(knowledgeItem => new { knowledgeItem, entityChange = GetOrCreateEntityChange( knowledgeItem, EntityState.Modified ) }).Select(a => a.entityChange).ToList().Where(entityChange => entityChange.EntityState == EntityState.Modified))
            {
              EntityChangeUtility.SetDirty(knowledgeItemEntityChange, KnowledgeItemPropertyId.Keywords);
            }
            // When any knowledge item moved, the existing keyword's KnowledgeItems property is
            // marked dirty, provided its change is in the Modified state.
            if ( knowledgeItems.Any() )
            {
              if ( existingEntityChange is null )
                existingEntityChange = GetOrCreateEntityChange( existingKeyword, EntityState.Modified );
              if ( existingEntityChange.EntityState == EntityState.Modified )
              {
                EntityChangeUtility.SetDirty( existingEntityChange, KeywordPropertyId.KnowledgeItems );
              }
            }

            // Delete remote keyword
            Project.Keywords.Remove( conflictingKeyword );
            (EntityChange entityChange, EntityChangeSource entityChangeSource) = GetOrCreateEntityChangeWithSource( conflictingKeyword, EntityState.Deleted );
            // Applies the same state-dependent deletion as for groups. An Added change is dropped
            // from its source map, and an Unchanged or Modified change becomes Deleted with its
            // original values cleared.
            switch ( entityChange.EntityState )
            {
              case EntityState.Added:
                switch ( entityChangeSource )
                {
                  case EntityChangeSource.ChangeMap:
                    Project.PersistenceManager.ChangeMap .Remove( conflictingKeyword );
                    break;
                  case EntityChangeSource.LiveMap:
                    Project.PersistenceManager.LiveMap.TryRemove( conflictingKeyword, out entityChange );
                    break;
                }
                break;
              case EntityState.Unchanged:
              case EntityState.Modified:
                entityChange.EntityState = EntityState.Deleted;
                entityChange.OriginalValuesMap.Clear();
                break;
            }

            // Copy remote property values to the local existing keyword, mark it as dirty.
            List<Enum> conflictingKeyProperties = existingKeyword.CopyKeyPropertyValuesFrom(conflictingKeyword).ToList();
            // The conflicting keyword has already been removed from Project.Keywords by the time
            // its key values are copied onto the existing keyword.
            if ( conflictingKeyProperties.Any() )
            {
              if ( existingEntityChange is null )
                existingEntityChange = GetOrCreateEntityChange( existingKeyword, EntityState.Modified );
              if ( existingEntityChange.EntityState == EntityState.Modified )
                EntityChangeUtility.SetDirty( existingEntityChange, conflictingKeyProperties );
            }

            // Set all remote, non-key property values to the local keyword.
            var conflictingNonKeyProperties = KeywordPropertyDescriptor.GetPropertyDescriptors().Where( propertyDescriptor => propertyDescriptor.CanSetValue ).Where( propertyDescriptor => !propertyDescriptor.IsPartOfKey ).Where( property => existingKeyword.MergePropertyValues( conflictingKeyword, property ) ).Select( property => property.PropertyEnum ).ToList();
            // The lazily created change is reused if the earlier knowledge-item or key steps
            // already fetched it.
            if ( conflictingNonKeyProperties.Any() )
            {
              if ( existingEntityChange is null )
                existingEntityChange = GetOrCreateEntityChange( existingKeyword, EntityState.Modified );
              if ( existingEntityChange.EntityState == EntityState.Modified )
              {
                EntityChangeUtility.SetDirty( existingEntityChange, conflictingNonKeyProperties );
              }
            }
            // The full incoming list is applied here without filtering. It still contains any
            // KnowledgeItems pair, because that pair is only set aside in the branch without a
            // conflict.
            existingKeyword.UpdateMultiUserChanges(keywordPropertyValues);
          }
        }
      }
    }

    #endregion
  }
}
