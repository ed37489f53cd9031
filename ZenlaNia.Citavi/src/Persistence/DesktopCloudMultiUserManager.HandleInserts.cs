/*
 * Reconciles entities of type T that arrive as inserts in a multi-user change set with the
 * matching pending additions in the save map. Each match either leaves the map or is turned into a
 * modification, depending on what the type's handler decides. Before the handler runs, each
 * settable property missing from the incoming JSON is added to its input with a null value.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Breeze.ContextProvider;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.Citavi.Cloud;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Persistence
{
	internal partial class DesktopCloudMultiUserManager : DesktopMultiUserManager
	{
		private void HandleInserts<T>(IDictionary<object, EntityChange> map, string name, ref EntityTypeChanges<T> types) where T : CitaviEntity
		{
			// Each insert is paired with the added map entry whose entity Id equals its first
			// item, and inserts with no entry are skipped. ToList captures the pairs before the
			// loop removes entries from map.
			foreach (var distinctedJoinedChange in types.inserts
															.Join(map.OfKeyType<T>(EntityState.Added),
																  insert => insert.Item1,
																  pair => pair.Entity.Id,
																  (insert, pair) => (pair, insert))
															.ToList())
			{
				var entityChangePair = distinctedJoinedChange.pair;
				var update           = distinctedJoinedChange.insert.Item2;

				// With neither an extractor nor a handler there is nothing to reconcile, so the
				// pending addition is dropped.
				if (types.propertyDescriptorExtractor is null && types.willUpdateMultiUserChanges is null)
				{
					map.Remove(entityChangePair.Entity);
					continue;
				}
				var matchingOriginalFields = default(List<PropertyValuePair<T>>);

				// EntityLink uses its own descriptor lookup and handler, and the cast back to T
				// succeeds because T is EntityLink here.
				if (typeof(T) == typeof(EntityLink))
				{
					matchingOriginalFields = GetPropertyValues<EntityLink>(update, EntityLinkPropertyDescriptor.TryGetPropertyDescriptor, HandleEntityLinkUpdates)
						.OfType<PropertyValuePair<T>>()
						.ToList();
				}
				else
				{
					matchingOriginalFields = GetPropertyValues<T>(update, types.propertyDescriptorExtractor);
				}

				//Add every settable property that is missing in the update with an empty value
				foreach (var propertyPair in CitaviPropertyDescriptor.GetPropertyDescriptors(typeof(T)).Cast<CitaviPropertyDescriptor<T>>()
																							   .GroupJoin(update.Children().Cast<JProperty>(),
																										  propertyDescriptor => propertyDescriptor.PropertyEnum.ToString(),
																										  child => child.Name,
																										  (propertyDescriptor, j) => (propertyDescriptor, j))
																							   .SelectMany(l => l.j.DefaultIfEmpty(), (l, child) => (l.propertyDescriptor, child))
																							   .Where(n => n.child is null && n.propertyDescriptor.CanSetValue)
																							   .Select(o => o.propertyDescriptor))
				{
					// For example, if the update holds one property, each other settable property
					// gets a null entry here, so the handler sees it as explicitly empty.
					matchingOriginalFields.Add(new PropertyValuePair<T>(propertyPair, null));
				}

				//Run handlers if necessary
				var keepChangesForProperties = types.willUpdateMultiUserChanges.Invoke(entityChangePair.Entity, matchingOriginalFields).Where(item => item.include).Select(item => item.item.Property.ToString());

				// The filter is deferred, so Any and the loop below each enumerate the handler's
				// result.
				if (keepChangesForProperties.Any())
				{
					// Switching Added to Modified keeps the entity in the save, but as an update
					// instead of an insert.
					entityChangePair.EntityChange.EntityState = EntityState.Modified;

					//Clearing the property value in OriginalValuesMap should cause the PersistenceManager to use the current value for update
					foreach (var keepPair in keepChangesForProperties)
					{
						entityChangePair.EntityChange.OriginalValuesMap[keepPair] = null;
					}

					// Skipping the removal below keeps this entity in the map.
					continue;
				}

				//Clean up the pending change if it hasn't been handled
				map.Remove(entityChangePair.Entity);
			}
		}
	}
}
