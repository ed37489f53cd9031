/*
 * Applies property changes that arrive from other users to local periodicals, persons and
 * publishers, and reconciles them with local change tracking. Each method takes one list of
 * property-value pairs per entity. It finds the local entity by its Id pair and previews the key
 * the entity would get. If no other entity holds that key, live pairs are filtered against local
 * state and then applied. If another entity holds it, that entity is folded into the local one:
 * its references move over and it is removed and deleted or untracked. Merged key and other
 * properties are then flagged dirty before the live values are applied.
 */
using Breeze.ContextProvider;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using System.Runtime.CompilerServices;


namespace ZenlaNia.Citavi.Persistence
{
	internal abstract partial class DesktopMultiUserManager : MultiUserManager
	{

		#region UpdateJournalsWithConflictHandling
		/// <summary>
		/// Handles each periodical's live pairs in order, and handles each entry in the outer list
		/// on its own.
		/// </summary>
		protected void UpdatePeriodicalsWithConflictHandling(List<List<PropertyValuePair<Periodical>>> propertyValuesMap)
		{
			foreach (var livePropertyValues in propertyValuesMap)
			{
				// First throws InvalidOperationException if a list has no Id pair.
				var id = livePropertyValues.Where(pair => pair.Property == Metadata.PeriodicalPropertyDescriptor.Id).Select(pair => pair.Value.ToGuid()).First();
				// A periodical that is unknown locally is skipped, and nothing is created for it.
				var existingPeriodical = Project.Periodicals.FindId(id);
				if (existingPeriodical != null)
				{
					// The key preview is the key the periodical would have after the live values.
					// Another periodical already holding that key means a clash that must be
					// merged.
					var conflictingPeriodical = Project.Periodicals.FindKey(GetKeyPreview(existingPeriodical, livePropertyValues));
					if (conflictingPeriodical == null || conflictingPeriodical == existingPeriodical)
					{
						var existingPeriodicalEntityChange = Project.PersistenceManager.GetEntityChange(existingPeriodical);
						// A missing entity change counts as Unchanged. Added, Deleted or other
						// states match no case, so their live values are not applied.
						switch (existingPeriodicalEntityChange?.EntityState ?? EntityState.Unchanged)
						{
							case EntityState.Unchanged: //first save not successfull
								// Pairs that WillUpdateMultiUserChanges flags false are dropped,
								// so only the pairs it flags true are applied.
								var syncEqualsLocalValue = existingPeriodical.WillUpdateMultiUserChanges(livePropertyValues).Where(item => item.Item2 == false).Select(item => item.Item1.Property).ToList();
								livePropertyValues.RemoveAll(pair => syncEqualsLocalValue.Contains(pair.Property));
								// More than one pair must remain. If the Id pair is still in the
								// list, a count of one means no other value is left to apply.
								if (livePropertyValues.Count > 1)
								{
									existingPeriodical.UpdateMultiUserChanges(livePropertyValues);
								}
								break;
							case EntityState.Modified: //change not yet saved
								// The flagged-false property names are taken from the full live
								// list, before the RemoveAll below shrinks it.
								var persistedPropertyValues = existingPeriodical.WillUpdateMultiUserChanges(livePropertyValues).Where(item => item.Item2 == false).Select(item => item.Item1.Property.ToString()).ToList();
								//if the persisted key exists, the live value should be ignored
								livePropertyValues.RemoveAll(pair => existingPeriodicalEntityChange.OriginalValuesMap.ContainsKey(pair.Property.ToString()));
								// This must run after the RemoveAll. Removing these entries first
								// would let their live values through. For example, a property P
								// that is edited locally and flagged false is first filtered from
								// the live list, and only then loses its OriginalValuesMap entry.
								foreach (var property in persistedPropertyValues)
									existingPeriodicalEntityChange.OriginalValuesMap.Remove(property);
								if (livePropertyValues.Count > 1)
								{
									existingPeriodical.UpdateMultiUserChanges(livePropertyValues);
								}
								break;
						}
						// Whatever the state, the merge below runs only when a key clash exists.
						continue; //skip unchanged periodicals: we do not want income events
					}
					// On a key clash, references of the conflicting periodical are merged into the
					// existing one. The first ToList runs the merge once, and entity changes are
					// then fetched or created for each returned reference.
					var existingEntityChanges = existingPeriodical.MergeReferences(conflictingPeriodical)
																							 .ToList()
																							 .Select(reference => new { reference, entityChange = GetOrCreateEntityChange(reference, EntityState.Modified) })
																							 .Select(a => a.entityChange)
																							 .ToList();

					// Only references whose change is Modified get the Periodical property marked
					// dirty. Changes in other states are left as they are.
					foreach (var entityChange in existingEntityChanges.Where(entityChange => entityChange.EntityState == EntityState.Modified))
						EntityChangeUtility.SetDirty(entityChange, ReferencePropertyId.Periodical);

					// The conflicting periodical leaves the collection before its own change is
					// resolved below.
					Project.Periodicals.Remove(conflictingPeriodical);
					var (conflictingEntityChange, source) = GetOrCreateEntityChangeWithSource(conflictingPeriodical, EntityState.Deleted);
					// An Added change was never saved, so it is dropped from whichever map
					// returned it instead of becoming a delete. An Unchanged or Modified change
					// becomes a delete with no original values. Other states are left untouched.
					switch (conflictingEntityChange.EntityState)
					{
						case EntityState.Added:
							if (source == EntityChangeSource.LiveMap)
							{
								Project.PersistenceManager.LiveMap.TryRemove(conflictingPeriodical, out conflictingEntityChange);
							}
							else if (source == EntityChangeSource.ChangeMap)
							{
								Project.PersistenceManager.ChangeMap.Remove(conflictingPeriodical);
							}
							break;
						case EntityState.Unchanged:
						case EntityState.Modified:
							conflictingEntityChange.EntityState = EntityState.Deleted;
							conflictingEntityChange.OriginalValuesMap.Clear();
							break;
					}
					// This stays null unless the key step creates a change, which lets the later
					// step reuse it.
					EntityChange periodicalEntityChange = null;
					// Key values copied from the conflicting periodical are flagged dirty only
					// when the change is Modified.
					var keyPropertiesChanged = existingPeriodical.CopyKeyPropertyValuesFrom(conflictingPeriodical).ToList();
					if (keyPropertiesChanged.Any())
					{
						periodicalEntityChange = GetOrCreateEntityChange(existingPeriodical, EntityState.Modified);
						if (periodicalEntityChange.EntityState == EntityState.Modified)
						{
							EntityChangeUtility.SetDirty(periodicalEntityChange, keyPropertiesChanged);
						}
					}
					// MergePropertyValues runs inside a Where filter, so it has side effects.
					// ToList makes it run once over every settable non-key descriptor, and it
					// collects the properties for which it returns true.
					var updatedProperties = Metadata.PeriodicalPropertyDescriptor.GetPropertyDescriptors()
															.Where(propertyDescriptor => propertyDescriptor.CanSetValue && !propertyDescriptor.IsPartOfKey)
															.Where(property => existingPeriodical.MergePropertyValues(conflictingPeriodical, property))
															.Select(property => property.PropertyEnum)
															.ToList();
					if (updatedProperties.Any())
					{
						// The change from the key step is reused, so both steps mark the same
						// entity change.
						if (periodicalEntityChange == null)
						{
							periodicalEntityChange = GetOrCreateEntityChange(existingPeriodical, EntityState.Modified);
						}
						if (periodicalEntityChange.EntityState == EntityState.Modified)
						{
							EntityChangeUtility.SetDirty(periodicalEntityChange, updatedProperties);
						}
					}

					// After a merge, the live values are applied in full, without the filtering or
					// count test of the no-clash path.
					existingPeriodical.UpdateMultiUserChanges(livePropertyValues);
				}
			}
		}
		#endregion


		#region Update Person Display related to the PersonRole
		/// <summary>
		/// Refreshes role displays on the references linked to the person in each PersonRole except
		/// SeriesTitleEditor. The descriptor is looked up by the role's enum name, so role names
		/// and reference property names must line up.
		/// </summary>
		private static void RefreshReferenceDisplaysForPersonUpdate(Person person)
		{
			foreach (PersonRole personRole in Enum.GetValues(typeof(PersonRole)))
			{
				if (personRole == PersonRole.SeriesTitleEditor)
					continue; //refreshed on Update SeriesTitle

				var referencePropertyDescriptor = ReferencePropertyDescriptor.TryGetPropertyDescriptor(personRole.ToString());
				// Each role yields its own set of references, so a reference linked in two roles
				// is refreshed once per role.
				var referencesWithPerson = person.GetReferencesAs(personRole);
				foreach (var reference in referencesWithPerson)
					reference.RefreshPersonRoleDisplay(referencePropertyDescriptor);
			}
		}
		#endregion
		#region UpdatePersonsWithConflictHandling
		/// <summary>
		/// Follows the same flow as the periodical method. In addition, it refreshes reference
		/// displays after every applied update and merges series titles on a key clash.
		/// </summary>
		protected void UpdatePersonsWithConflictHandling(List<List<PropertyValuePair<Person>>> propertyValuesMap)
		{
			foreach (var livePropertyValues in propertyValuesMap)
			{
				// First throws InvalidOperationException if a list has no Id pair, and unknown Ids
				// are skipped below.
				var id = livePropertyValues.Where(pair => pair.Property == PersonPropertyDescriptor.Id).Select(pair => pair.Value.ToGuid()).First();
				var existingPerson = Project.Persons.FindId(id);
				if (existingPerson != null)
				{
					var conflictingPerson = Project.Persons.FindKey(GetKeyPreview(existingPerson, livePropertyValues));
					if (conflictingPerson == null || conflictingPerson == existingPerson)
					{
						var existingPersonEntityChange = Project.PersistenceManager.GetEntityChange(existingPerson);
						// Only Unchanged and Modified apply live values; every other state skips
						// this person.
						switch (existingPersonEntityChange?.EntityState ?? EntityState.Unchanged)
						{
							case EntityState.Unchanged: //first save not successfull
								// Pairs flagged false are dropped. The rest are applied only if
								// more than one pair remains.
								var syncEqualsLocalValue = existingPerson.WillUpdateMultiUserChanges(livePropertyValues).Where(item => item.Item2 == false).Select(item => item.Item1.Property).ToList();
								livePropertyValues.RemoveAll(pair => syncEqualsLocalValue.Contains(pair.Property));
								if (livePropertyValues.Count > 1)
								{
									existingPerson.UpdateMultiUserChanges(livePropertyValues);

									RefreshReferenceDisplaysForPersonUpdate(existingPerson); /// <see cref="Person.UpdateReferenceRoleDisplayProperty"/>
								}
								break;
							case EntityState.Modified: //change not yet saved
								// The names are collected before the RemoveAll, and their
								// OriginalValuesMap entries are removed only after it, so locally
								// edited properties keep their local values.
								var persistedPropertyValues = existingPerson.WillUpdateMultiUserChanges(livePropertyValues).Where(item => item.Item2 == false).Select(item => item.Item1.Property.ToString()).ToList();
								//if the persisted key exists, the live value should be ignored
								livePropertyValues.RemoveAll(pair => existingPersonEntityChange.OriginalValuesMap.ContainsKey(pair.Property.ToString()));
								foreach (var property in persistedPropertyValues)
									existingPersonEntityChange.OriginalValuesMap.Remove(property);
								if (livePropertyValues.Count > 1)
								{
									existingPerson.UpdateMultiUserChanges(livePropertyValues);

									RefreshReferenceDisplaysForPersonUpdate(existingPerson); /// <see cref="Person.UpdateReferenceRoleDisplayProperty"/>
								}
								break;
						}
						continue; //skip unchanged persons: we do not want income events
					}
					// MergeReferences yields each affected entity with the properties it changed.
					// These are marked dirty whatever state the entity's change is in, unlike the
					// state check used for periodicals and publishers.
					foreach (var pair in existingPerson.MergeReferences(conflictingPerson))
						EntityChangeUtility.SetDirty(GetOrCreateEntityChange(pair.Key, EntityState.Modified), pair.Value);

					// Series titles taken over from the conflicting person get Editors marked
					// dirty only when their change is Modified. The inner ToList calls make the
					// merge and the change lookups run once.
					foreach (var entityChange in existingPerson.MergeSeriesTitles(conflictingPerson).ToList().Select(seriesTitle => new { seriesTitle, entityChange = GetOrCreateEntityChange(seriesTitle, EntityState.Modified) }).Select(a => a.entityChange).ToList().Where(entityChange => entityChange.EntityState == EntityState.Modified))
						EntityChangeUtility.SetDirty(entityChange, SeriesTitlePropertyId.Editors);

					// The conflicting person is removed, then its change is dropped if it was
					// Added or turned into a delete if it was Unchanged or Modified.
					Project.Persons.Remove(conflictingPerson);
					var (conflictingEntityChange, source) = GetOrCreateEntityChangeWithSource(conflictingPerson, EntityState.Deleted);
					switch (conflictingEntityChange.EntityState)
					{
						case EntityState.Added:
							if (source == EntityChangeSource.LiveMap)
							{
								Project.PersistenceManager.LiveMap.TryRemove(conflictingPerson, out conflictingEntityChange);
							}
							else if (source == EntityChangeSource.ChangeMap)
							{
								Project.PersistenceManager.ChangeMap.Remove(conflictingPerson);
							}
							break;
						case EntityState.Unchanged:
						case EntityState.Modified:
							conflictingEntityChange.EntityState = EntityState.Deleted;
							conflictingEntityChange.OriginalValuesMap.Clear();
							break;
					}
					EntityChange personEntityChange = null;
					// Changed key properties and merged non-key properties share one entity
					// change, which is created only if either list is non-empty.
					var keyPropertiesChanged = existingPerson.CopyKeyPropertyValuesFrom(conflictingPerson).ToList();
					if (keyPropertiesChanged.Any())
					{
						personEntityChange = GetOrCreateEntityChange(existingPerson, EntityState.Modified);
						if (personEntityChange.EntityState == EntityState.Modified)
						{
							EntityChangeUtility.SetDirty(personEntityChange, keyPropertiesChanged);
						}
					}
					// MergePropertyValues changes the person while it filters, and ToList runs it
					// once per settable non-key descriptor.
					var updatedProperties = Metadata.PersonPropertyDescriptor.GetPropertyDescriptors()
															.Where(propertyDescriptor => propertyDescriptor.CanSetValue && !propertyDescriptor.IsPartOfKey)
															.Where(property => existingPerson.MergePropertyValues(conflictingPerson, property))
															.Select(property => property.PropertyEnum)
															.ToList();
					if (updatedProperties.Any())
					{
						if (personEntityChange == null)
						{
							personEntityChange = GetOrCreateEntityChange(existingPerson, EntityState.Modified);
						}
						if (personEntityChange.EntityState == EntityState.Modified)
						{
							EntityChangeUtility.SetDirty(personEntityChange, updatedProperties);
						}
					}
					// The live values are applied unfiltered after the merge, and the displays are
					// refreshed afterwards so references see the person's new values.
					existingPerson.UpdateMultiUserChanges(livePropertyValues);

					RefreshReferenceDisplaysForPersonUpdate(existingPerson); /// <see cref="Person.UpdateReferenceRoleDisplayProperty"/>
				}
			}
		}
		#endregion



		#region UpdatePublishersWithConflictHandling
		/// <summary>
		/// Follows the same flow as the periodical method, except that merged references get the
		/// Publishers property marked dirty.
		/// </summary>
		protected void UpdatePublishersWithConflictHandling(List<List<PropertyValuePair<Publisher>>> propertyValuesMap)
		{
			foreach (var livePropertyValues in propertyValuesMap)
			{
				// First throws InvalidOperationException if a list has no Id pair.
				var id = livePropertyValues.Where(pair => pair.Property == PublisherPropertyDescriptor.Id).Select(pair => pair.Value.ToGuid()).First();
				var existingPublisher = Project.Publishers.FindId(id);
				if (existingPublisher != null)
				{
					// A clash exists only if a different publisher already holds the previewed
					// key.
					var conflictingPublisher = Project.Publishers.FindKey(GetKeyPreview(existingPublisher, livePropertyValues));
					if (conflictingPublisher == null || conflictingPublisher == existingPublisher)
					{
						var existingPublisherEntityChange = Project.PersistenceManager.GetEntityChange(existingPublisher);
						switch (existingPublisherEntityChange?.EntityState ?? EntityState.Unchanged)
						{
							case EntityState.Unchanged: //first save not successfull
								// Pairs flagged false are dropped, so a list left with a single
								// pair is not applied.
								var syncEqualsLocalValue = existingPublisher.WillUpdateMultiUserChanges(livePropertyValues).Where(item => item.Item2 == false).Select(item => item.Item1.Property).ToList();
								livePropertyValues.RemoveAll(pair => syncEqualsLocalValue.Contains(pair.Property));
								if (livePropertyValues.Count > 1)
								{
									existingPublisher.UpdateMultiUserChanges(livePropertyValues);
								}
								break;
							case EntityState.Modified: //change not yet saved
								// The flagged-false names come from the live list as received.
								// Their OriginalValuesMap entries are cleared only after locally
								// edited properties have been filtered out.
								var persistedPropertyValues = existingPublisher.WillUpdateMultiUserChanges(livePropertyValues).Where(item => item.Item2 == false).Select(item => item.Item1.Property.ToString()).ToList();
								//if the persisted key exists, the live value should be ignored
								livePropertyValues.RemoveAll(pair => existingPublisherEntityChange.OriginalValuesMap.ContainsKey(pair.Property.ToString()));
								foreach (var property in persistedPropertyValues)
									existingPublisherEntityChange.OriginalValuesMap.Remove(property);
								if (livePropertyValues.Count > 1)
								{
									existingPublisher.UpdateMultiUserChanges(livePropertyValues);
								}
								break;
						}
						continue; //skip unchanged publishers: we do not want income events
					}
					// ToList runs the reference merge once, and every returned reference then gets
					// an entity change fetched or created as Modified.
					var existingEntityChanges = existingPublisher.MergeReferences(conflictingPublisher)
																		 .ToList()
																		 .Select(reference => new { reference, entityChange = GetOrCreateEntityChange(reference, EntityState.Modified) })
																		 .Select(a => a.entityChange)
																		 .ToList();

					// Only Modified reference changes are marked dirty. An Added reference change
					// is left as it is.
					foreach (var entityChange in existingEntityChanges.Where(entityChange => entityChange.EntityState == EntityState.Modified))
						EntityChangeUtility.SetDirty(entityChange, ReferencePropertyId.Publishers);

					Project.Publishers.Remove(conflictingPublisher);
					// The change is fetched or created with Deleted as the requested state. The
					// switch below decides between untracking it and turning it into a delete.
					var (conflictingEntityChange, source) = GetOrCreateEntityChangeWithSource(conflictingPublisher, EntityState.Deleted);
					switch (conflictingEntityChange.EntityState)
					{
						case EntityState.Added:
							if (source == EntityChangeSource.LiveMap)
							{
								Project.PersistenceManager.LiveMap.TryRemove(conflictingPublisher, out conflictingEntityChange);
							}
							else if (source == EntityChangeSource.ChangeMap)
							{
								Project.PersistenceManager.ChangeMap.Remove(conflictingPublisher);
							}
							break;
						case EntityState.Unchanged:
						case EntityState.Modified:
							conflictingEntityChange.EntityState = EntityState.Deleted;
							conflictingEntityChange.OriginalValuesMap.Clear();
							break;
					}
					EntityChange publisherEntityChange = null;
					// The key values are copied before the non-key properties are merged, and both
					// steps reuse the same entity change.
					var keyPropertiesChanged = existingPublisher.CopyKeyPropertyValuesFrom(conflictingPublisher).ToList();
					if (keyPropertiesChanged.Any())
					{
						publisherEntityChange = GetOrCreateEntityChange(existingPublisher, EntityState.Modified);
						if (publisherEntityChange.EntityState == EntityState.Modified)
						{
							EntityChangeUtility.SetDirty(publisherEntityChange, keyPropertiesChanged);
						}
					}
					// The merge runs as a side effect of the Where filter, and the properties for
					// which it returns true are collected.
					var updatedProperties = Metadata.PublisherPropertyDescriptor.GetPropertyDescriptors()
															.Where(propertyDescriptor => propertyDescriptor.CanSetValue && !propertyDescriptor.IsPartOfKey)
															.Where(property => existingPublisher.MergePropertyValues(conflictingPublisher, property))
															.Select(property => property.PropertyEnum)
															.ToList();
					if (updatedProperties.Any())
					{
						if (publisherEntityChange == null)
						{
							publisherEntityChange = GetOrCreateEntityChange(existingPublisher, EntityState.Modified);
						}
						if (publisherEntityChange.EntityState == EntityState.Modified)
						{
							EntityChangeUtility.SetDirty(publisherEntityChange, updatedProperties);
						}
					}
					// After the merge, every live pair is applied, including any that the no-clash
					// path would have filtered out.
					existingPublisher.UpdateMultiUserChanges(livePropertyValues);
				}
			}
		}
		#endregion

	}
}
