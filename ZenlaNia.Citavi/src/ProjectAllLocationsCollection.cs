/*
 * Keeps every Location of a project, with two lookup indexes beside the list: a hash set of the
 * items and a dictionary from Id to item. A bulk load rebuilds both indexes in one pass. Single
 * inserts and removals update them one item at a time. An insert also adds the location to its
 * library's list and, once that cache exists, to the project's per-library cache. A removal undoes
 * those links, detaches the address, drops the location's annotations and deletes the entity links
 * from or to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Logging;

namespace ZenlaNia.Citavi
{
	public class ProjectAllLocationsCollection : CitaviEntityCollection<Location>
	{
		#region Variables

		private HashSet<Location> _entityHashSet = new HashSet<Location>();
		private Dictionary<Guid, Location> _idDictionary = new Dictionary<Guid, Location>();

		#endregion

		#region Constructors

		internal ProjectAllLocationsCollection(Project project)
			: base(isReadOnly: false, allowDuplicates: false, notifyItemChanges: false, allowMove: false, project: project)
		{
		}

		#endregion

		#region Properties

		internal override HashSet<Location> EntityHashSet { get { return _entityHashSet; } }
		internal override Dictionary<Guid, Location> IdDictionary { get { return _idDictionary; } }

		#endregion

		#region Methods

		protected override void OnAfterInitializeBulk()
		{
			// Both indexes are rebuilt from the current contents, and the dictionary is presized
			// to Count.
			_entityHashSet = new HashSet<Location>(this);
			_idDictionary = new Dictionary<Guid, Location>(Count);

			using (var enumerator = GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Location entity = enumerator.Current;

					// AddHealingDuplicateId is used here because a plain Dictionary.Add would
					// throw on a repeated Id.
					_idDictionary.AddHealingDuplicateId(entity);

					// Retrying is switched off only for a remote attachment whose status is
					// exactly Attached combined with Error. Equality is tested here, so any other
					// flag mix keeps its setting.
					if (entity.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote &&
						entity.Address.LinkedResourceStatus == (LinkedResourceStatus.Attached | LinkedResourceStatus.Error))
					{
						entity.Address.IsRetryPossible = false;
					}
				}
			}

			base.OnAfterInitializeBulk();
		}

		protected override void OnAfterInsertAfterChangeNotification(int index, Location item)
		{
			_entityHashSet.Add(item);
			// Assigning through the indexer overwrites an earlier entry with the same Id instead
			// of throwing.
			_idDictionary[item.Id] = item;

			if (item._library != null)
			{
				// The Contains check keeps the library's list from holding the same location
				// twice. A library whose list was never created is skipped.
				if (item._library._locations != null && !item._library._locations.Contains(item))
					item._library._locations.AddItem(item);

				// The per-library cache is only kept up to date once it has been built. A missing
				// list for this library is created on demand.
				if (Project._libraryLocationsCache != null)
				{
					if (!Project.LibraryLocationsCache.TryGetValue(item._library, out var list))
					{
						list = new List<Location>();
						Project.LibraryLocationsCache[item._library] = list;
					}

					if (!list.Contains(item))
						list.Add(item);
				}
			}

			base.OnAfterInsertAfterChangeNotification(index, item);
		}

		protected override void OnAfterRemove(Location item)
		{
			if (!LinkedResource.IsNullOrEmpty(item._address))
				item._address.DetachAsync();

			// The location's annotations are removed from the project-wide annotation collection
			// along with it.
			if (item._annotations != null)
				Project.AllAnnotations.RemoveItemRange(item._annotations);

			List<EntityLink> links;

			if (item._library != null)
			{
				if (item._library._locations != null)
					item._library._locations.RemoveItemInternal(item);

				if (Project._libraryLocationsCache != null && item._library != null && Project.LibraryLocationsCache.TryGetValue(item._library, out var list))
					list.Remove(item);
			}

			// Links are removed in both directions, so no remaining entity link names this
			// location as its source or its target.
			links = Project.EntityLinks.FindLinksForSource(item);

			if (links.Any())
				Project.EntityLinks.RemoveRange(links);

			links = Project.EntityLinks.FindLinksForTarget(item);

			if (links.Any())
				Project.EntityLinks.RemoveRange(links);

			// The indexes are cleared after the dependent data has been cleaned up.
			_entityHashSet.Remove(item);
			_idDictionary.Remove(item.Id);

			base.OnAfterRemove(item);
		}

		protected override void OnBeforeInsert(int index, Location item)
		{
			base.OnBeforeInsert(index, item);
		}

		protected override void OnBeforeRemove(Location item)
		{
			var trackedAsDeleted = false;

			if (item.IsBound && Project.PersistenceManager != null)
			{
				// The deleted state is checked on the owning reference, while it is the location
				// that gets tracked.
				var entityState = Project.PersistenceManager.GetEntityState(item.Reference);

				// A null state counts as not deleted, because null != true is true. So a bound
				// item with no known state is still tracked as deleted.
				if (entityState?.HasFlag(Breeze.ContextProvider.EntityState.Deleted) != true)
				{
					Project.PersistenceManager.TrackDeleted(item);
					trackedAsDeleted = true;
				}
			}

			// This branch is reached for unbound items, when there is no persistence manager, and
			// when the reference is already deleted. In each case the location is marked unchanged
			// instead.
			if (!trackedAsDeleted)
			{
				Project?.PersistenceManager?.TrackAsUnchanged(item);
			}

			base.OnBeforeRemove(item);
		}


		#endregion
	}
}
