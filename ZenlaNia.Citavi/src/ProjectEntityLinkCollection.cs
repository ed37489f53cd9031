/*
 * Keeps a project's EntityLink objects and indexes them by the Id of their source and of their
 * target, so the links touching an entity can be found without scanning the collection. Each
 * endpoint Id sits in a single-link dictionary while one link uses it and moves to a list
 * dictionary once two or more do. Inserts, removals, bulk initialization and
 * ChangeSource/ChangeTarget all move entries between these two maps by the same rule. Items
 * entering through InsertWithChecks pass MatchToProject, which clones links from other projects,
 * returns an already present link with the same Id instead of adding it, and binds unbound
 * endpoints. The before-insert and before-remove hooks report additions and deletions to the
 * project's persistence manager when one exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
	[Serializable]
	public class ProjectEntityLinkCollection : CitaviEntityCollection<EntityLink>
	{
		/// <summary>
		/// Holds a source Id only while one link uses it; when a second link gets the same source,
		/// both move into _sourceListDictionary.
		/// </summary>
		private Dictionary<Guid, EntityLink> _sourceDictionary = new(); //sources from EntityLink entities as key
		/// <summary>
		/// Lists here hold two or more links; when a removal leaves one, that link goes back to
		/// _sourceDictionary, which is why lookups check this map first.
		/// </summary>
		private Dictionary<Guid, List<EntityLink>> _sourceListDictionary = new(); //EntityLink entities with the same source
		private Dictionary<Guid, EntityLink> _targetDictionary = new(); //targets from EntityLink entities as key
		private Dictionary<Guid, List<EntityLink>> _targetListDictionary = new(); //EntityLink entities with the same target

		/// <summary>
		/// Back EntityHashSet and IdDictionary; they are rebuilt in OnAfterInitializeBulk and kept
		/// current by the insert and remove hooks.
		/// </summary>
		private HashSet<EntityLink> _entityHashSet = new();
		private Dictionary<Guid, EntityLink> _idDictionary = new();

		#region Constructors

		internal ProjectEntityLinkCollection(Project parent) : base(false, false, true, false, parent)
		{
		}

		#endregion Constructors

		#region Properties

		internal override HashSet<EntityLink> EntityHashSet => _entityHashSet;

		internal override Dictionary<Guid, EntityLink> IdDictionary => _idDictionary;

		#endregion Properties

		#region Methods

		/// <summary>
		/// Add item and create EntityLink. Target must be a bound entity in this project
		/// </summary>
		/// <param name="source">The source.</param>
		/// <param name="target">The target.</param>
		/// <param name="indication">The indication.</param>
		/// <returns></returns>
		public EntityLink Add(ICitaviEntity source, ICitaviEntity target, string indication)
		{
			if (source == null || target == null) throw new ArgumentNullException();

			// An unbound source or one from another project is not thrown to the caller: the
			// details go to a telemetry trace and null is returned, so callers of Add must check
			// the result.
			if (!source.IsBound || source.Project != Project)
			{
				// Missing project names become "NULL" so the message can still be built when
				// either project is absent.
				var sourceProject = source.Project == null
					? "NULL"
					: source.Project.Name;
				var project = Project == null ? "NULL" : Project.Name;
				var sourceName = source.FullName;
				var sourceTypeName = source.GetType().ToString();
				var targetName = target.FullName;
				var targetTypeName = target.GetType().ToString();

				var message =
					"Source must be a bound entity in the same project as this EntityLink.\r\nSource type: {0}\r\nSource name: {1}\r\nSource is bound: {2}\r\nSource project: {3}\r\nOpen project: {4}\r\nTarget type: {5}\r\nTarget name: {6}\r\nIndication: {7}"
						.FormatString(sourceTypeName, sourceName, source.IsBound, sourceProject, project, targetTypeName, targetName, indication);
				Telemetry.TrackTrace("ProjectEntityLink > Add", SeverityLevel.Error, ("ErrorMessage", message));
				return null;
			}

			// Same check and logging as for the source, with the target's details listed first in
			// the message.
			if (!target.IsBound || target.Project != Project)
			{
				var targetProject = target.Project == null
					? "NULL"
					: target.Project.Name;
				var project = Project == null ? "NULL" : Project.Name;
				var targetName = target.FullName;
				var targetTypeName = target.GetType().ToString();
				var sourceName = source.FullName;
				var sourceTypeName = source.GetType().ToString();
				var message =
					"Target must be a bound entity in the same project as this EntityLink.\r\nTarget type: {0}\r\nTarget name: {1}\r\nTarget is bound: {2}\r\nTarget project: {3}\r\nOpen project: {4}\r\nSource type: {5}\r\nSource name: {6}\r\nIndication: {7}"
						.FormatString(targetTypeName, targetName, target.IsBound, targetProject, project, sourceTypeName, sourceName, indication);
				Telemetry.TrackTrace("ProjectEntityLink > Add", SeverityLevel.Error, ("ErrorMessage", message));
				return null;
			}

			var item = new EntityLink(Project)
			{
				Source = source,
				Target = target,
				Indication = indication
			};

			return Add(item);
		}

		/// <summary>
		/// Moves a link from its old source's index entry to the new source's entry. It does
		/// nothing for an unbound link, for an unbound new source, or when the source is unchanged.
		/// A null new source only removes the old entry. The old value is read from
		/// entityLink._source, so this must run before that field is set to newSource; called
		/// afterwards, the equality check returns early and the index is left stale.
		/// </summary>
		internal void ChangeSource(ICitaviEntity newSource, EntityLink entityLink)
		{
			if (!entityLink.IsBound) return;
			if (newSource != null && !newSource.IsBound) return;
			if (newSource == entityLink._source) return;

			//remove from dictionary
			if (entityLink._source != null)
			{
				// Example: links A and B share source S, so S maps to [A, B]; moving A away leaves
				// [B], which goes back to the single map as S → B.
				if (_sourceListDictionary.TryGetValue(entityLink._source.Id, out var links))
				{
					//remove from link list
					links.Remove(entityLink);

					//move back to dictionary if only one item is left in the list
					if (links.Count == 1)
					{
						_sourceListDictionary.Remove(entityLink._source.Id);
						_sourceDictionary[entityLink._source.Id] = links[0];
					}
				}
				else
				{
					// With no list, the single entry for this Id is this link, so dropping the key
					// removes it.
					_sourceDictionary.Remove(entityLink._source.Id);
				}
			}

			//add to dictionary
			if (newSource != null)
			{
				// Adding mirrors removal: a third link is appended to the list, a second turns the
				// single entry into a two-item list, and a first gets its own single entry.
				if (_sourceListDictionary.TryGetValue(newSource.Id, out var links))
				{
					links.Add(entityLink);
				}
				else if (_sourceDictionary.TryGetValue(newSource.Id, out var link))
				{
					_sourceDictionary.Remove(newSource.Id);
					_sourceListDictionary.Add(newSource.Id, new List<EntityLink> { link, entityLink });
				}
				else
				{
					_sourceDictionary.Add(newSource.Id, entityLink);
				}
			}
		}

		/// <summary>
		/// Target counterpart of ChangeSource, with the same skip rules, and it must likewise run
		/// before entityLink._target is changed.
		/// </summary>
		internal void ChangeTarget(ICitaviEntity newTarget, EntityLink entityLink)
		{
			if (!entityLink.IsBound) return;
			if (newTarget != null && !newTarget.IsBound) return;
			if (newTarget == entityLink._target) return;

			//remove from dictionary
			if (entityLink._target != null)
			{
				if (_targetListDictionary.TryGetValue(entityLink._target.Id, out var links))
				{
					//remove from link list
					links.Remove(entityLink);

					//move back to dictionary if only one item is left in the list
					if (links.Count == 1)
					{
						_targetListDictionary.Remove(entityLink._target.Id);
						_targetDictionary[entityLink._target.Id] = links[0];
					}
				}
				else
				{
					_targetDictionary.Remove(entityLink._target.Id);
				}
			}

			//add to dictionary
			if (newTarget != null)
			{
				if (_targetListDictionary.TryGetValue(newTarget.Id, out var links))
				{
					links.Add(entityLink);
				}
				else if (_targetDictionary.TryGetValue(newTarget.Id, out var link))
				{
					_targetDictionary.Remove(newTarget.Id);
					_targetListDictionary.Add(newTarget.Id, new List<EntityLink> { link, entityLink });
				}
				else
				{
					_targetDictionary.Add(newTarget.Id, entityLink);
				}
			}
		}

		/// <summary>
		/// When two or more links share the source, this returns the stored index list itself, so
		/// changing it changes the index; otherwise it returns a new list with one or no links.
		/// source must not be null, since its Id is read.
		/// </summary>
		public List<EntityLink> FindLinksForSource(ICitaviEntity source)
		{
			if (_sourceListDictionary.TryGetValue(source.Id, out var links))
				return links;
			if (_sourceDictionary.TryGetValue(source.Id, out var link))
				return new List<EntityLink> { link };
			return new List<EntityLink>();
		}

		/// <summary>
		/// Target counterpart of FindLinksForSource; the same shared-list rule applies.
		/// </summary>
		public List<EntityLink> FindLinksForTarget(ICitaviEntity target)
		{
			if (_targetListDictionary.TryGetValue(target.Id, out var links))
				return links;
			if (_targetDictionary.TryGetValue(target.Id, out var link))
				return new List<EntityLink> { link };
			return new List<EntityLink>();
		}

		/// <inheritdoc cref="CitaviEntityCollection{T}.InsertWithChecks(int, T)"/>
		internal override EntityLink InsertWithChecks(int index, EntityLink item)
		{
			// A link whose Id is already present is not inserted again; the caller gets the
			// instance already in the collection. The base insert runs with performChecks false
			// because MatchToProject has already matched the item to this project.
			var match = MatchToProject(item);

			if (!match.IsMatch) base.InsertItem(index: index, item: match.Item, performChecks: false);

			return match.Item;
		}

		/// <inheritdoc cref="CitaviEntityCollection{T}.InsertWithChecks(int, IEnumerable{T})"/>
		internal override IEnumerable<EntityLink> InsertWithChecks(int index, IEnumerable<EntityLink> collection)
		{
			// ToList runs MatchToProject once per item; without it, the two queries below would
			// each run it again, and foreign links would be cloned twice.
			var matchInformation = collection.Select(item => MatchToProject(item)).ToList();

			// Only items without an Id match are inserted; the result keeps the input order and
			// count, with existing instances in place of matches.
			base.InsertItemRange(index: index, collection: matchInformation.Where(match => !match.IsMatch).Select(match => match.Item), performChecks: false);

			return matchInformation.Select(match => match.Item);
		}

		/// <summary>
		/// Checks if the item is in the collection. Returns the item to insert/add.
		/// </summary>
		private (EntityLink Item, bool IsMatch) MatchToProject(EntityLink item)
		{
			// A link from another project is cloned into this one first, and the Id lookup then
			// uses the clone.
			if (item.Project != Project) item = item.Clone(Project);

			if (_idDictionary.TryGetValue(item.Id, out var matchItem))
				return (Item: matchItem, IsMatch: true);

			// Unbound endpoints are replaced by what CitaviEntity.Bind returns before the link is
			// inserted.
			if (item.Source != null && !item.Source.IsBound)
				item.Source = (ICitaviEntity)CitaviEntity.Bind(item.Source as CitaviEntity);

			if (item.Target != null && !item.Target.IsBound)
				item.Target = (ICitaviEntity)CitaviEntity.Bind(item.Target as CitaviEntity);

			return (Item: item, IsMatch: false);
		}

		/// <summary>
		/// After a bulk load, all indexes are rebuilt in one pass rather than through the per-item
		/// insert hook, and this happens before the base handler runs.
		/// </summary>
		protected override void OnAfterInitializeBulk()
		{
			_entityHashSet = new HashSet<EntityLink>(this);
			_idDictionary = new Dictionary<Guid, EntityLink>(Count);

			foreach (var item in this)
				_idDictionary.AddHealingDuplicateId(item);

			// Count is an upper bound on the size of each map, since every link adds at most one
			// key per map.
			_sourceDictionary = new(Count);
			_sourceListDictionary = new(Count);
			_targetDictionary = new(Count);
			_targetListDictionary = new(Count);

			foreach (var item in this)
			{
				if (item._source != null) 
					IndexByEndpoint(_sourceDictionary, _sourceListDictionary, item._source.Id, item);
				if (item._target != null) 
					IndexByEndpoint(_targetDictionary, _targetListDictionary, item._target.Id, item);
			}

			base.OnAfterInitializeBulk();
		}

		/// <summary>
		/// Applies the single/list rule for one endpoint. Example: three links with source S give S
		/// → L1, then S → [L1, L2], then S → [L1, L2, L3].
		/// </summary>
		private static void IndexByEndpoint(Dictionary<Guid, EntityLink> singleDictionary, Dictionary<Guid, List<EntityLink>> listDictionary, Guid endpointId, EntityLink entityLink)
		{
			if (listDictionary.TryGetValue(endpointId, out var links))
			{
				links.Add(entityLink);
				return;
			}

			if (singleDictionary.TryGetValue(endpointId, out var existing))
			{
				singleDictionary.Remove(endpointId);
				listDictionary.Add(endpointId, new List<EntityLink> { existing, entityLink });
			}
			else
			{
				singleDictionary.Add(endpointId, entityLink);
			}
		}

		/// <summary>
		/// The Id dictionary uses the indexer, so an Id that is already present is overwritten
		/// instead of throwing. The endpoint indexing below follows the same rule as
		/// IndexByEndpoint.
		/// </summary>
		protected override void OnAfterInsertAfterChangeNotification(int index, EntityLink item)
		{
			_entityHashSet.Add(item);
			_idDictionary[item.Id] = item;

			if (item._source != null)
			{
				if (_sourceListDictionary.TryGetValue(item._source.Id, out var links))
				{
					links.Add(item);
				}
				else if (_sourceDictionary.TryGetValue(item._source.Id, out var link))
				{
					_sourceDictionary.Remove(item._source.Id);
					_sourceListDictionary.Add(item._source.Id, new List<EntityLink> { link, item });
				}
				else
				{
					_sourceDictionary.Add(item._source.Id, item);
				}
			}

			if (item._target != null)
			{
				if (_targetListDictionary.TryGetValue(item._target.Id, out var links))
				{
					links.Add(item);
				}
				else if (_targetDictionary.TryGetValue(item._target.Id, out var link))
				{
					_targetDictionary.Remove(item._target.Id);
					_targetListDictionary.Add(item._target.Id, new List<EntityLink> { link, item });
				}
				else
				{
					_targetDictionary.Add(item._target.Id, item);
				}
			}

			base.OnAfterInsertAfterChangeNotification(index, item);
		}

		/// <summary>
		/// Reverses the insert hook using the link's current _source and _target, so the index must
		/// already reflect those values, which ChangeSource and ChangeTarget ensure.
		/// </summary>
		protected override void OnAfterRemove(EntityLink item)
		{
			_entityHashSet.Remove(item);
			_idDictionary.Remove(item.Id);

			if (item._source != null)
			{
				if (_sourceListDictionary.TryGetValue(item._source.Id, out var links))
				{
					//remove from link list
					links.Remove(item);

					//move back to dictionary if only one item is left in the list
					if (links.Count == 1)
					{
						_sourceListDictionary.Remove(item._source.Id);
						_sourceDictionary[item._source.Id] = links[0];
					}
				}
				else
				{
					_sourceDictionary.Remove(item._source.Id);
				}
			}

			if (item._target != null)
			{
				if (_targetListDictionary.TryGetValue(item._target.Id, out var links))
				{
					//remove from link list
					links.Remove(item);

					//move back to dictionary if only one item is left in the list
					if (links.Count == 1)
					{
						_targetListDictionary.Remove(item._target.Id);
						_targetDictionary[item._target.Id] = links[0];
					}
				}
				else
				{
					_targetDictionary.Remove(item._target.Id);
				}
			}

			base.OnAfterRemove(item);
		}

		/// <summary>
		/// The link is registered with the persistence manager, when there is one, before the base
		/// insert logic runs.
		/// </summary>
		protected override void OnBeforeInsert(int index, EntityLink item)
		{
			Project.PersistenceManager?.TrackAdded(item);

			base.OnBeforeInsert(index, item);
		}

		/// <summary>
		/// The link is tracked as deleted only when a persistence manager exists and neither
		/// endpoint's state has the Deleted flag. A missing state counts as not deleted. Otherwise,
		/// for example when the source is itself being deleted, the link is tracked as unchanged.
		/// </summary>
		protected override void OnBeforeRemove(EntityLink item)
		{
			if (!(Project.PersistenceManager is null)
				&& !(Project.PersistenceManager.GetEntityState(item.Source as CitaviEntity)?.HasFlag(Breeze.ContextProvider.EntityState.Deleted) ?? false)
				&& !(Project.PersistenceManager.GetEntityState(item.Target as CitaviEntity)?.HasFlag(Breeze.ContextProvider.EntityState.Deleted) ?? false))
			{
				Project.PersistenceManager.TrackDeleted(item);
			}
			else
				Project?.PersistenceManager?.TrackAsUnchanged(item);

			base.OnBeforeRemove(item);
		}

		/// <summary>
		/// Reproduces the collection change for hub-based collection syncing.
		/// </summary>
		/// <param name="e">Collection change</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ReproduceCollectionChange(CollectionChangedEventArgs<EntityLink> e)
		{
			// Items taken from the change are cloned into this project and keep their original
			// Ids; edits are applied to the existing item through ReplaceContentByEditItem.
			ReproduceCollectionChangeUtility.ReproduceCollectionChange
			(
				this,
				e,
				ReproduceCollectionChangeOption.AdditionsEditsDeletionsMoves,
				cloneItems => cloneItems.CloneCollection(Project, CitaviEntityCloneOptions.RetainOriginalId),

				(existingItem, editItem, replaceContentOption) => existingItem.ReplaceContentByEditItem(editItem, replaceContentOption)
			);
		}

		#endregion Methods
	}
}
