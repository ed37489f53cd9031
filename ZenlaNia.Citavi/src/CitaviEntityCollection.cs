/*
 * Binds a notification list of project entities to a Project. Add and AddRange pick an index and
 * go through Insert and InsertRange to the virtual InsertWithChecks that subclasses override.
 * Insert also carries pending serialized entity links: the first collection to see them claims
 * them, and after insertion it keeps the links whose source and target ids both resolve in the
 * project, adding them to Project.EntityLinks. Derived types may supply a hash set and an id
 * dictionary for faster lookups. They may also hook TrackSpecialProperty, which the insert, move,
 * reset and remove hooks call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi
{
	[Serializable]
	public class CitaviEntityCollection<T> : ZenlaNia.Collections.NotificationCollection<T> where T : CitaviEntity, ICitaviEntity<T>
	{
		internal CitaviEntityCollection(Project project)
		{
			this.Project = project;
		}

		internal CitaviEntityCollection(int capacity, Project project)
			: base(capacity)
		{
			this.Project = project;
		}

		internal CitaviEntityCollection(IEnumerable<T> collection, Project project)
			: base(collection)
		{
			this.Project = project;
		}

		internal CitaviEntityCollection(bool isReadOnly, bool allowDuplicates, bool notifyItemChanges, bool allowMove, Project project)
			: base(isReadOnly, allowDuplicates, notifyItemChanges, allowMove)
		{
			this.Project = project;
		}

		internal CitaviEntityCollection(bool isReadOnly, bool allowDuplicates, bool notifyItemChanges, bool allowMove, int capacity, Project project)
			: base(isReadOnly, allowDuplicates, notifyItemChanges, allowMove, capacity)
		{
			this.Project = project;
		}

		internal CitaviEntityCollection(bool isReadOnly, bool allowDuplicates, bool notifyItemChanges, bool allowMove, IEnumerable<T> collection, Project project)
			: base(isReadOnly, allowDuplicates, notifyItemChanges, allowMove, collection)
		{
			this.Project = project;
		}

		/// <summary>
		/// Null by default, so Contains falls back to the base list search; when a derived type
		/// supplies a set, OnAfterInitializeBulk fills it.
		/// </summary>
		internal virtual HashSet<T> EntityHashSet
		{
			get { return null; }
		}

		internal virtual Dictionary<Guid, T> IdDictionary
		{
			get { return null; }
		}

		public virtual Project Project { get; private set; }

		/// <summary>
		/// AddNextItemAtIndex is used only within 0..Count; with Count 5, a value of 7 or -1
		/// appends at index 5.
		/// </summary>
		public T Add(T item)
		{
			if (AddNextItemAtIndex < 0 || AddNextItemAtIndex > Count)
				return Insert(Count, item);
			else
				return Insert(AddNextItemAtIndex, item);
		}

		internal void AddItem(T item) => AddItem(item, false);
		internal void AddItemRange(IEnumerable<T> collection) => AddItemRange(collection, false);

		public IEnumerable<T> AddRange(IEnumerable<T> collection)
		{
			if (AddNextItemAtIndex < 0 || AddNextItemAtIndex > Count)
				return InsertRange(Count, collection);
			else
				return InsertRange(AddNextItemAtIndex, collection);
		}

		public override bool Contains(T item)
		{
			if (EntityHashSet == null)
				return base.Contains(item);
			else
				return EntityHashSet.Contains(item);
		}

		public T FindId(Guid id)
		{
			if (IdDictionary == null)
				return this.FindId<T>(id);
			else
			{
				// On a miss TryGetValue leaves result at its default, so null is returned.
				IdDictionary.TryGetValue(id, out var result);
				return result;
			}
		}

		public T Insert(int index, T item)
		{
			// Links are claimed only when no collection holds them yet. A nested insert that runs
			// during InsertWithChecks, such as merged child categories, therefore skips link
			// handling, and only the claiming collection resolves the links afterwards.
			if (item.Project.DataContractEntityLinks != null && Project.EntityLinksSerializedSourceCollection == null)
			{
				Project.DataContractEntityLinks = item.Project.DataContractEntityLinks;
				Project.EntityLinksSerializedSourceCollection = this;
			}

			item = InsertWithChecks(index, item);

			if (Project.EntityLinksSerializedSourceCollection == this)
			{
				// Links are filtered after insertion so that ids of entities inserted just now
				// resolve.
				var links = Project.DataContractEntityLinks.Where(i => i._dataContractSourceId.HasValue
											&& (this.Project.FindId(i._dataContractSourceId.Value) != null)
											&& i._dataContractTargetId.HasValue
											&& (this.Project.FindId(i._dataContractTargetId.Value) != null)).ToList();

				// The pending state is cleared before the links are added, so this collection is
				// no longer the claimant during EntityLinks.AddRange.
				Project.DataContractEntityLinks = null;
				Project.EntityLinksSerializedSourceCollection = null;

				if (links.Any())
				{
					links.ElementAt(0).Project.DataContractEntityLinks = null;
					Project.EntityLinks.AddRange(links);
				}
			}

			return item;
		}

		/// <summary>
		/// The checked path goes to InsertWithChecks, whose default calls the base list directly
		/// rather than this override, so there is no loop.
		/// </summary>
		protected override void InsertItem(int index, T item, bool performChecks)
		{
			if (performChecks)
				InsertWithChecks(index, item);
			else
				base.InsertItem(index, item, false);
		}

		/// <summary>
		/// Bypasses InsertWithChecks and all matching logic.
		/// </summary>
		internal void InsertItem(int index, T item) => base.InsertItem(index, item, false);
		protected override void InsertItemRange(int index, IEnumerable<T> collection, bool performChecks)
		{
			if (performChecks)
				InsertWithChecks(index, collection);
			else
				base.InsertItemRange(index, collection, false);
		}

		internal void InsertItemRange(int index, IEnumerable<T> collection) => base.InsertItemRange(index, collection, false);

		public IEnumerable<T> InsertRange(int index, IEnumerable<T> collection)
		{
			// Unlike Insert, the source project's pending links are cleared here at claim time.
			// The batch is enumerated several times, so it should be a stable sequence.
			if (collection.Any() && collection.ElementAt(0).Project.DataContractEntityLinks != null && Project.EntityLinksSerializedSourceCollection == null)
			{
				Project.DataContractEntityLinks = collection.ElementAt(0).Project.DataContractEntityLinks;
				Project.EntityLinksSerializedSourceCollection = this;
				collection.ElementAt(0).Project.DataContractEntityLinks = null;
			}

			collection = InsertWithChecks(index, collection);

			if (Project.EntityLinksSerializedSourceCollection == this)
			{
				// As in Insert, only links whose source and target both exist in this project now are kept.
				var links = Project.DataContractEntityLinks.Where(i => i._dataContractSourceId.HasValue && this.Project.FindId(i._dataContractSourceId.Value) != null && i._dataContractTargetId.HasValue && this.Project.FindId(i._dataContractTargetId.Value) != null).ToList();

				Project.DataContractEntityLinks = null;
				Project.EntityLinksSerializedSourceCollection = null;

				if (links.Any())
					Project.EntityLinks.AddRange(links);
			}

			return collection;
		}

		internal virtual T InsertWithChecks(int index, T item)
		{
			base.InsertItem(index, item, performChecks: true);
			return item;
		}

		internal virtual IEnumerable<T> InsertWithChecks(int index, IEnumerable<T> collection)
		{
			base.InsertItemRange(index, collection, performChecks: true);
			return collection;
		}

		/// <summary>
		/// The hash set is filled once after a bulk load, since items added in bulk may not pass
		/// the single-item insert hooks.
		/// </summary>
		protected override void OnAfterInitializeBulk()
		{
			if (EntityHashSet != null)
				EntityHashSet.AddRange(this);

			base.OnAfterInitializeBulk();
		}

		protected override void OnAfterInsertAfterChangeNotification(int index, T item)
		{
			TrackSpecialProperty(item);
			base.OnAfterInsertAfterChangeNotification(index, item);
		}

		protected override void OnAfterMoveInsert(int index, T item)
		{
			TrackSpecialProperty(item);
			base.OnAfterMoveInsert(index, item);
		}

		/// <summary>
		/// Null is passed because a reset has no single item, so overrides must accept null.
		/// </summary>
		protected override void OnAfterReset()
		{
			TrackSpecialProperty(null);
			base.OnAfterReset();
		}

		protected override void OnAfterRemove(T item) => base.OnAfterRemove(item);
		protected override void OnBeforeMoveRemove(T item)
		{
			TrackSpecialProperty(item);
			base.OnBeforeMoveRemove(item);
		}

		protected override void OnBeforeRemove(T item)
		{
			TrackSpecialProperty(item);
			base.OnBeforeRemove(item);
		}

		internal void RaiseCollectionChanged(ZenlaNia.Collections.CollectionChangedEventArgs<T> e)
		{
			OnCollectionChanged(e);
		}

		internal void RemoveItemInternal(T item) => this.RemoveItem(item);
		internal void RemoveItemRange(IEnumerable<T> collection) => RemoveItemRange(collection, false);
		internal void ReplaceByItemRange(IEnumerable<T> collection)
		{
			// The change flag is discarded.
			ReplaceByItemRange(collection, out var hasChanged);
		}

		internal void ReplaceByItemRange(IEnumerable<T> collection, out bool hasChanged)
		{
			ReplaceByItemRange(collection, false, out hasChanged);
		}

		/// <summary>
		/// Derived classes that override Project, as both category collections do, never read the
		/// value set here.
		/// </summary>
		internal void SetProject(Project project)
		{
			Project = project;
		}

		/// <summary>
		/// No-op by default; derived collections use it to mark their owner's property as modified.
		/// </summary>
		protected virtual void TrackSpecialProperty(T item) { }
	}
}
